using UnityEngine;
using TMPro;

/// <summary>
/// Pause over the running game: resume (back), restart, select level and instructions. Restart and
/// select level ask first in the confirmation window; SetRestart tells ButtonPauseConfirmYes which
/// of the two was asked. The mask over the board fades in and out over 0.5 s.
/// </summary>
public class SceneGamePause : Scene {

	public GamePauseComponents _components;

	ButtonFuncion _scrBtnResume;
	ButtonFuncion _scrBtnRestart;
	ButtonFuncion _scrBtnSelectLevel;
	ButtonFuncion _scrBtnInstructions;
	ButtonFuncion _scrBtnConfirmYes;
	ButtonFuncion _scrBtnConfirmNo;
	UniversalAVComponents _scrUnvWindow;

	TextMeshPro _fntQuestion;
	tk2dSprite _sprMask;
	Color color;

	bool _bRestart;
	bool maskShown;
	float timer = 0.5f;
	float duration = 0.5f;

	public override void Init(AppController _controller) {
		base.Init(_controller);
		initVars();
		initComponents();
		initscripts();
		setTexts();
	}

	private void initVars() {
		SetReverseAnimation(false);
		_bRestart = false;
	}

	private void initComponents() {
		_scrBtnResume		= _components._goBtnResume.GetComponent<ButtonFuncion>();
		_scrBtnRestart		= _components._goBtnRestart.GetComponent<ButtonFuncion>();
		_scrBtnSelectLevel	= _components._goBtnSelectLevel.GetComponent<ButtonFuncion>();
		_scrBtnInstructions	= _components._goBtnInstructions.GetComponent<ButtonFuncion>();
		_scrBtnConfirmYes	= _components._goBtnConfirmYes.GetComponent<ButtonFuncion>();
		_scrBtnConfirmNo	= _components._goBtnConfirmNo.GetComponent<ButtonFuncion>();
		_scrUnvWindow		= _components._goUnvWindow.GetComponent<UniversalAVComponents>();

		_fntQuestion		= _components._goTxtQuestion.GetComponent<TextMeshPro>();
		_sprMask			= _components._goMask.GetComponent<tk2dSprite>();
		color				= _sprMask.color;
	}

	private void initscripts() {
		_scrBtnResume.Init();
		_scrBtnRestart.Init();
		_scrBtnSelectLevel.Init();
		_scrBtnInstructions.Init();
		_scrBtnConfirmYes.Init();
		_scrBtnConfirmNo.Init();
		_scrUnvWindow.Init();

		RegisterAnimationElement(_scrUnvWindow);
		RegisterAnimationElement(_scrBtnResume);
		RegisterAnimationElement(_scrBtnRestart);
		RegisterAnimationElement(_scrBtnSelectLevel);
		RegisterAnimationElement(_scrBtnInstructions);
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());
	}

	private void setTexts() {
		setText(_components._goTxtTitle, TextConfig._TEXT_PAUSE);
		setText(_components._goTxtAgain, TextConfig._TEXT_RESTART);
		setText(_components._goTxtBack, TextConfig._TEXT_BACKTOMENU);
		setText(_components._goTxtRules, TextConfig._TEXT_INSTRUCTIONS);
		_fntQuestion.font = _appController.SwapFontAsset(_fntQuestion.font);
	}

	public override void Show() {
		Activate();
		base.Show();
		prepare();
		ShowAllElements();
	}

	// from instructions back to pause
	public override void ShowWithDealey(float _fDelay) {
		prepare();
		base.ShowWithDealey(_fDelay);
	}

	// every pause opens with the mask fading in and no question asked
	private void prepare() {
		HideConfirmationWindow();
		_components._goMask.SetActive(true);
		SetMaskShown(true);
	}

	public override void Hide() {
		HideAllElements();
		base.Hide();
	}

	public void SetRestart(bool _bIsRestart) {
		_bRestart = _bIsRestart;
	}

	public bool IsRestart() {
		return _bRestart;
	}

	// the question names what is asked: restart (1) or back to the levels (3)
	public void ShowConfirmationWindow() {
		_fntQuestion.text = _appController.GetConfigTexts().getString(_bRestart ? TextConfig._TEXT_RESTART : TextConfig._TEXT_BACKTOMENU);
		setConfirmationWindow(true);
	}

	public void HideConfirmationWindow() {
		setConfirmationWindow(false);
	}

	private void setConfirmationWindow(bool _bShow) {
		_components._goConfirmWindow.SetActive(_bShow);
		_components._goTxtQuestion.SetActive(_bShow);
		_components._goBtnConfirmYes.SetActive(_bShow);
		_components._goBtnConfirmNo.SetActive(_bShow);
	}

	// sets whether the mask is to be shown: it fades in, or fades out and switches off
	public void SetMaskShown(bool _bShown) {
		maskShown = _bShown;
		timer = 0;
	}

	void Update() {
		if (!_components._goMask.activeInHierarchy || timer >= duration) {
			return;
		}
		timer += Time.deltaTime;
		if (timer > duration) {
			timer = duration;
		}
		float progress = timer / duration;
		color.a = maskShown ? Mathf.Lerp(0, 0.6f, progress) : Mathf.Lerp(0.6f, 0, progress);
		_sprMask.color = color;
		if (!maskShown && timer == duration) {
			_components._goMask.SetActive(false);
		}
	}
}
