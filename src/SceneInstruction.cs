/*
 * Builds the instructions screen, which shows a title plus paired heading and description labels
 * (aim, controls, destroy, extra move, bug invasion). Init runs four steps in a fixed order: the
 * base setup, then turning off reverse animation, then caching the back button, the centre panel
 * and eleven TextMeshPro labels with their fonts swapped, then initialising and registering the
 * button and panel for animation, then filling every label from the config texts. Each step reads
 * fields set by the one before, so reordering them leaves fields null. Show and Hide animate only
 * the two registered elements.
 */
using UnityEngine;
using TMPro;

public class SceneInstruction : Scene {

	/// <summary>
	/// Editor-assigned child objects; initComponents reads every one of them, so each must be set
	/// before Init runs.
	/// </summary>
	public InstructionComponents _components;

	private ButtonFuncion _scrBtnBack;
	private UniversalAVComponents _scrUnvCenter;

	private TextMeshPro _fntTitle;

	private TextMeshPro _fntAim;
	private TextMeshPro _fntAimDesc;
	private TextMeshPro _fntControls;
	private TextMeshPro _fntControlsDesc;
	private TextMeshPro _fntDestroy;
	private TextMeshPro _fntDestroyDesc;
	private TextMeshPro _fntRandom;
	private TextMeshPro _fntRandomDesc;
	private TextMeshPro _fntMove;
	private TextMeshPro _fntMoveDesc;

    // Use this for initialization
	
	override public void Init(AppController _controller) {
		// Runs first because every later step reads _appController.
		base.Init(_controller);
		initVars();
		initComponents();
		initscripts();
		setTexts();
		
	}

	private void initVars() {
		// Read back through IsReverse() in initscripts when the hide delays are computed.
		SetReverseAnimation(false);
	}

	private void initComponents() {
		_scrBtnBack = _components._goBtnBack.GetComponent<ButtonFuncion>();
		_scrUnvCenter = _components._goUnvCenter.GetComponent<UniversalAVComponents>();

		// Titles and Text

		_fntTitle = _components._goFntTitle.GetComponent<TextMeshPro>();
		// The controller returns the font to use in place of the scene's own, and each of the
		// eleven labels repeats this swap.
		_fntTitle.font = _appController.SwapFontAsset(_fntTitle.font);

		_fntAim = _components._goFntAim.GetComponent<TextMeshPro>();
		_fntAim.font = _appController.SwapFontAsset(_fntAim.font);

		_fntAimDesc = _components._goFntAimDesc.GetComponent<TextMeshPro>();
		_fntAimDesc.font = _appController.SwapFontAsset(_fntAimDesc.font);

		_fntControls = _components._goFntControls.GetComponent<TextMeshPro>();
		_fntControls.font = _appController.SwapFontAsset(_fntControls.font);

		_fntControlsDesc = _components._goFntControlsDesc.GetComponent<TextMeshPro>();
		_fntControlsDesc.font = _appController.SwapFontAsset(_fntControlsDesc.font);

		_fntDestroy = _components._goFntDestroy.GetComponent<TextMeshPro>();
		_fntDestroy.font = _appController.SwapFontAsset(_fntDestroy.font);

		_fntDestroyDesc = _components._goFntDestroyDesc.GetComponent<TextMeshPro>();
		_fntDestroyDesc.font = _appController.SwapFontAsset(_fntDestroyDesc.font);

		_fntMove = _components._goFntMove.GetComponent<TextMeshPro>();
		_fntMove.font = _appController.SwapFontAsset(_fntMove.font);

		_fntMoveDesc = _components._goFntMoveDesc.GetComponent<TextMeshPro>();
		_fntMoveDesc.font = _appController.SwapFontAsset(_fntMoveDesc.font);

		_fntRandom = _components._goFntRandom.GetComponent<TextMeshPro>();
		_fntRandom.font = _appController.SwapFontAsset(_fntRandom.font);

		_fntRandomDesc = _components._goFntRandomDesc.GetComponent<TextMeshPro>();
		_fntRandomDesc.font = _appController.SwapFontAsset(_fntRandomDesc.font);

	}

	private void initscripts() {
		// The button and panel are initialised before they are registered, so they are ready when
		// the shared show/hide animation uses them.
		_scrBtnBack.Init();
		_scrUnvCenter.Init();
		
		RegisterAnimationElement(_scrUnvCenter);

		RegisterAnimationElement(_scrBtnBack);

		// Delays are computed only after both elements are registered, so a new element must be
		// registered above these two calls.
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());

	}

	private void setTexts() {
		// Each label takes its text from the config by key; the fonts were already swapped in
		// initComponents.
		_fntTitle.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_INSTRUCTIONS);

		_fntAim.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_AIM);
		_fntAimDesc.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_AIM_DESC);
		_fntControls.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_CONTROLS);
		_fntControlsDesc.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_CONTROLS_DESC);

		_fntDestroy.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_DESTROY);
		_fntDestroyDesc.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_DESTROY_DESC);

		_fntMove.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_EXTRA_MOVE);
		_fntMoveDesc.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_EXTRA_MOVE_DESC);

		_fntRandom.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_BUG_INVASION);
		_fntRandomDesc.text = _appController.GetConfigTexts().getString(TextConfig._TEXT_BUG_INVASION_DESC);

	}

	override public void Show() {
		// Activate runs before the base show and before the registered elements animate in.
		Activate();
		base.Show();

        ShowAllElements();

	}

	override public void Hide() {
		// Reverse of Show: elements animate out before the base hide runs.
		HideAllElements();
		base.Hide();
	}

}
