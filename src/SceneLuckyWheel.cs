using System;
using System.Collections;
using UnityEngine;
using TMPro;

/// <summary>
/// The lucky wheel: one spin lands on one of the three boosters at random and gives one of it.
/// Then the next spin is 24 h away (DailyTimer, on the basis AppController.Update counts with) and
/// a tap closes the wheel (ScenesController.OnFingerTap, once GetCloseWheel is true).
/// </summary>
public class SceneLuckyWheel : Scene {

	public LuckyWheelComponents _components;

	public AudioClip _acEnter;
	public AudioClip _acSpin;
	public AudioClip _acWin;

	ButtonFuncion _scrBtnSpin;
	UniversalAVComponents _scrUnvWheel;
	ParticleSystem _psParticles;
	AudioSource _audioSource;

	TextMeshPro _fntNote;
	TextMeshPro _fntBooster;
	TextMeshPro _fntBoosterDesc;
	tk2dSprite _sprBooster;

	bool _bCloseWheel;
	bool _bSpinning;
	float _fSpinTimer;
	float _fAngleFrom;
	float _fAngleTo;
	int _iBooster;

	// koleso: 6 policok, policka k a k+3 nesu rovnaky booster
	private const int _iSectors = 6;
	private const int _iTurns = 5;
	private const float _fSpinDuration = 4f;
	private const int _iDaySeconds = 24 * 60 * 60;

	// per booster (0 move, 1 destroy, 2 random): pref, texts, icon; as the result screen's reward
	private static readonly string[] _sBoosterPrefs = { "bonusMove", "bonusDestroy", "bonusRandom" };
	private static readonly int[] _iBoosterTexts = { TextConfig._TEXT_EXTRA_MOVE, TextConfig._TEXT_DESTROY, TextConfig._TEXT_BUG_INVASION };
	private static readonly string[] _sBoosterSprites = { "IMG_barbonus3", "IMG_barbonus2", "IMG_barbonus1" };

	public override void Init(AppController _controller) {
		base.Init(_controller);
		initVars();
		initComponents();
		initscripts();
		setTexts();
		// the win window waits closed until a spin ends
		_components._goWinWindow.transform.localScale = Vector3.zero;
		setWinWindow(false);
	}

	private void initVars() {
		SetReverseAnimation(false);
		_bCloseWheel = false;
		_bSpinning = false;
	}

	private void initComponents() {
		_audioSource		= GetComponent<AudioSource>();
		_audioSource.playOnAwake = false;
		_scrBtnSpin			= _components._goBtnSpin.GetComponent<ButtonFuncion>();
		_scrUnvWheel		= _components._goWheel.GetComponent<UniversalAVComponents>();
		_psParticles		= _components._goParticles.GetComponent<ParticleSystem>();
		_fntNote			= _components._goTxtNote.GetComponent<TextMeshPro>();
		_fntBooster			= _components._goTxtBooster.GetComponent<TextMeshPro>();
		_fntBoosterDesc		= _components._goTxtBoosterDesc.GetComponent<TextMeshPro>();
		_sprBooster			= _components._goBooster.GetComponent<tk2dSprite>();
	}

	private void initscripts() {
		_scrBtnSpin.Init();
		_scrUnvWheel.Init();

		RegisterAnimationElement(_scrUnvWheel);
		RegisterAnimationElement(_scrBtnSpin);
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());
	}

	private void setTexts() {
		setText(_components._goTxtTitle, TextConfig._TEXT_LUCKY_WHEEL);
		setText(_components._goTxtButton, TextConfig._TEXT_SPIN);
		_fntNote.font = _appController.SwapFontAsset(_fntNote.font);
		_fntBooster.font = _appController.SwapFontAsset(_fntBooster.font);
		_fntBoosterDesc.font = _appController.SwapFontAsset(_fntBoosterDesc.font);
	}

	public override void Show() {
		Activate();
		base.Show();
		prepare();
		ShowAllElements();
	}

	public override void ShowWithDealey(float _fDelay) {
		prepare();
		base.ShowWithDealey(_fDelay);
	}

	// a new visit: spin button ready, no prize shown; the note tells of the first (48) or daily (32) spin
	private void prepare() {
		_bCloseWheel = false;
		_bSpinning = false;
		_components._goBtnSpin.SetActive(true);
		_components._goTxtButton.SetActive(true);
		_components._goTxtNote.SetActive(true);
		_fntNote.text = _appController.GetConfigTexts().getString(PlayerPrefs.GetInt("firstLuckyWheel", 0) == 1 ? TextConfig._TEXT_FIRST_SPIN : TextConfig._TEXT_NOTIFICATION);
		_components._goWinWindow.transform.localScale = Vector3.zero;
		setWinWindow(false);
	}

	public override void Hide() {
		HideAllElements();
		_components._goKura.GetComponent<Animation>().Play("WheelKuraDown");
		base.Hide();
	}

	private void setWinWindow(bool _bShow) {
		_components._goWinWindow.SetActive(_bShow);
		_components._goBooster.SetActive(_bShow);
		_components._goTxtBooster.SetActive(_bShow);
		_components._goTxtBoosterDesc.SetActive(_bShow);
	}

	/// <summary>
	/// Starts the wheel turning clockwise; it stops after _fSpinDuration on a sector of the
	/// booster drawn here. The spin button goes away, so one visit gives one spin.
	/// </summary>
	public void SpinWheel() {
		_iBooster = UnityEngine.Random.Range(0, 3);
		int _iSector = _iBooster + 3 * UnityEngine.Random.Range(0, 2);
		float _fSectorAngle = 360f / _iSectors;

		// sector s is under the pointer (top) when the wheel's angle + s * sector angle is 0 (mod 360)
		_fAngleFrom = _components._goWheel.transform.eulerAngles.z;
		float _fRest = (_fAngleFrom + _iSector * _fSectorAngle) % 360f;
		if (_fRest < 0f) {
			_fRest += 360f;
		}
		_fAngleTo = _fAngleFrom - 360f * _iTurns - _fRest;
		_fSpinTimer = 0f;
		_bSpinning = true;

		_components._goBtnSpin.SetActive(false);
		_components._goTxtButton.SetActive(false);
		_components._goTxtNote.SetActive(false);
		playAudio(_acSpin);
	}

	void Update() {
		if (!_bSpinning) {
			return;
		}
		_fSpinTimer += Time.deltaTime;
		float _fPart = _fSpinTimer < _fSpinDuration ? _fSpinTimer / _fSpinDuration : 1f;
		// ease out: fast at first, slowing to a stop
		float _fEase = 1f - (1f - _fPart) * (1f - _fPart) * (1f - _fPart);
		_components._goWheel.transform.eulerAngles = new Vector3(0f, 0f, Mathf.Lerp(_fAngleFrom, _fAngleTo, _fEase));
		if (_fPart >= 1f) {
			_bSpinning = false;
			win();
		}
	}

	// the wheel stopped: show and give the booster, start the next 24 h, let a tap close the wheel
	private void win() {
		_fntBooster.text = _appController.GetConfigTexts().getString(_iBoosterTexts[_iBooster]);
		_fntBoosterDesc.text = _appController.GetConfigTexts().getString(_iBoosterTexts[_iBooster] + 1);
		_sprBooster.SetSprite(_sBoosterSprites[_iBooster]);
		setWinWindow(true);
		_components._goWinWindow.transform.localScale = Vector3.one;
		_components._goWinWindow.GetComponent<Animation>().Play("resultRewardScaleUp");
		_components._goKura.GetComponent<Kuriatko>().Animation(3);
		playAudio(_acWin);

		PlayerPrefs.SetInt(_sBoosterPrefs[_iBooster], PlayerPrefs.GetInt(_sBoosterPrefs[_iBooster]) + 1);
		PlayerPrefs.SetInt("luckyWheel", 0);
		PlayerPrefs.SetInt("firstLuckyWheel", 2);
		// local time against the UTC epoch, as AppController.Update counts cur_time
		DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		int _iNow = (int)(DateTime.Now - dt).TotalSeconds;
		PlayerPrefs.SetInt("DailyTimer", _iNow + _iDaySeconds);
		PlayerPrefs.Save();

		SetCloseWheel(true);
	}

	public bool GetCloseWheel() {
		return _bCloseWheel;
	}

	public void SetCloseWheel(bool _bClose) {
		_bCloseWheel = _bClose;
	}

	// the mascot comes up after the delay and waves
	public IEnumerator KuriatkoShow(float delay) {
		yield return new WaitForSeconds(delay);
		_components._goKura.GetComponent<Animation>().Play("WheelKuraUp");
		_components._goKura.GetComponent<Kuriatko>().Animation(2);
	}

	public IEnumerator PlayEnterAudio(float delay) {
		yield return new WaitForSeconds(delay);
		playAudio(_acEnter);
	}

	public void PlayParticles() {
		_psParticles.Play();
	}

	private void playAudio(AudioClip _clip) {
		if (!_appController.IsEnableMusic()) {
			return;
		}
		_audioSource.clip = _clip;
		_audioSource.Play();
	}
}
