/*
 * Level preview screen: Init caches and initialises the back and play buttons, the title label and
 * the window panel, then registers them for show/hide animation. It also initialises a
 * QuickViewController found on the same object and passes it this scene. SetViewLevel records the
 * chosen level in TmpData, rewrites the title and hands the loaded level to the quick view for
 * display.
 */
using UnityEngine;
using TMPro;

public class SceneLevel : Scene {

	public SceneLevelComponents _components;

	private ButtonFuncion _scrBtnBack;
	private ButtonFuncion _scrBtnPlay;
	
	private TextMeshPro _fntLevelTitle;

    private UniversalAVComponents _scrUnvWindow;

    private QuickViewController     _scrQuickViewController;

	// Use this for initialization

    override public void Init(AppController _controller) {
		base.Init(_controller);

		initVars();
		initComponents();
		initScripts();
	}

	private void initVars() {
		SetReverseAnimation(false);
	}

	private void initComponents() {

        _scrQuickViewController = GetComponent<QuickViewController>();

		_scrBtnBack = _components._goBtnBack.GetComponent<ButtonFuncion>();
		_scrBtnPlay = _components._goBtnPlay.GetComponent<ButtonFuncion>();

		_fntLevelTitle = _components._goFntTitle.GetComponent<TextMeshPro>();
		_fntLevelTitle.font = _appController.SwapFontAsset(_fntLevelTitle.font);

		_scrUnvWindow = _components._goUnvWindow.GetComponent<UniversalAVComponents>();

	}

	private void initScripts() {
		_scrBtnBack.Init();
		_scrBtnPlay.Init();
		_scrUnvWindow.Init();

        // The quick view receives this scene.
        _scrQuickViewController.Init(this);

		RegisterAnimationElement(_scrBtnBack);
		RegisterAnimationElement(_scrUnvWindow);
		RegisterAnimationElement(_scrBtnPlay);

		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());
	}

	
	public void SetViewLevel(int _iTmpLevel) {

        TmpData._iLevelId = _iTmpLevel;


        // The number is appended with no padding, so level 3 gives "Stage_00/levels3"; the same
        // string is built again for loadLevelWithPath below.
        TmpData._sLevelPath = "Stage_00/levels"+_iTmpLevel;

		reloadTitle(_iTmpLevel);

        _scrQuickViewController.Show(_appController.GetConfigManager().loadLevelWithPath("Stage_00/levels"+_iTmpLevel, false));


	}

	private void reloadTitle(int _iLevelNum) {
		// Reads TmpData._iLevelId, not the parameter; SetViewLevel sets it just before, so for
		// level 3 the title is the _TEXT_LEVEL string, a space, then 3.
		_fntLevelTitle.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_LEVEL)+" "+(TmpData._iLevelId);
	}

	override public void Show() {
		Activate();
		base.Show();

		ShowAllElements();

	}
	
	override public void Hide() {
		// Elements animate out before the base hide, the reverse of Show.
		HideAllElements();
		base.Hide();
	}

}
