/*
 * Boots the app and runs per-frame housekeeping. Awake keeps the screen awake, caps the frame
 * rate, and wires ConfigManager before the button, scene and music controllers. Each controller
 * gets this object, so they reach one another and the config through its getters. Half a second
 * later a coroutine opens either the lucky-wheel start scene or home. Update reads the PlayerPrefs
 * keys luckyWheel, firstLuckyWheel and DailyTimer, which ButtonsController also reads, to switch
 * the menu's wheel button between a countdown and a ready state, and it polls the back key while
 * input is enabled.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;

[Serializable]
public class AppComponents {
	[Header("Application Components")]
	public GameObject 	_goManager;
	public GameObject	_goMainCamera;
}

[Serializable]
public class Controllers {
	[Header("Application Controllers")]
	public GameObject	_goControllerButtons;
	public GameObject	_goControllerCamera;
	public GameObject	_goControllerMusic;
 	public GameObject	_goControllerScenes;
}

public class AppController : MonoBehaviour {

	public AppComponents	_components;
	public Controllers 		_controllers;

	private ConfigManager		_configManager;
	
	//temporary for Premium/Lite Builds
	private bool				_bEnablePremiumBuild = true;
	
	/// <summary>
	/// Gates the HardwareBackButton call in Update; PauseInput inverts it for a delay.
	/// </summary>
	private bool 				_bEnableInput = true;

	//for luckywheel apk time count
	private int cur_time = 0;
		
	private ButtonsController	_scrControllerButtons;
	private CameraController	_scrControllerCamera;
	private MusicController		_scrControllerMusic;
	private ScenesController	_scrControllerScenes;
	private ShakeCamera			_scrShakeCamera;
	
	//We use same fonts, but need the same for russian text (only two russian langs :D )
	public TMP_FontAsset[]      fontsDefault = new TMP_FontAsset[14];
	/// <summary>
	/// Parallel to fontsDefault: SwapFontAsset returns the entry at the same index, so both arrays
	/// must list their fonts in matching order.
	/// </summary>
	public TMP_FontAsset[]      fontsRU      = new TMP_FontAsset[14];
	/// <summary>
	/// With Russian active, a font found at index i in fontsDefault yields fontsRU[i]; any other
	/// language, or a font not in the list, returns the argument unchanged. Needs the config
	/// loaded, since it asks TextConfig for the language.
	/// </summary>
	public TMP_FontAsset SwapFontAsset( TMP_FontAsset font ) {
		if(!GetConfigTexts().IsRussian())
			return font;
		for (int i = 0; i < fontsDefault.Length; i++) {
			if(font==fontsDefault[i])
				return fontsRU[i];
		}
		return font;
	}

	void Awake() {		
		Screen.sleepTimeout = 0;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 60;
		init();
	}

	/// <summary>
	/// Frame countdown that throttles the timer block in Update; it keeps dropping below zero while
	/// that block's PlayerPrefs condition fails, so the block runs on the first frame the condition
	/// holds.
	/// </summary>
	private int skipUpdate = 0;

	void Update () {
		// Runs only when the first wheel is done (firstLuckyWheel 2) and the wheel is locked
		// (luckyWheel 0), and then once per 16 frames: after skipUpdate is set to 15, the else
		// branch needs 15 frames to bring it back to 0.
		if(PlayerPrefs.GetInt("firstLuckyWheel", 0) == 2 && PlayerPrefs.GetInt("luckyWheel", 0) == 0 && skipUpdate <= 0)
		{
			DateTime seconds = DateTime.Now;
			DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);  
			// Seconds since 1970-01-01 read from the local clock, the scale that DailyTimer is
			// compared against.
			cur_time = (int)(seconds - dt).TotalSeconds;

			// A nonzero DailyTimer that has already passed unlocks the wheel: the flag is saved,
			// and the button shows particles and glow with an empty label.
			if( PlayerPrefs.GetInt("DailyTimer", 0) < cur_time && PlayerPrefs.GetInt("DailyTimer", 0) != 0)
			{
				PlayerPrefs.SetInt("luckyWheel", 1);
				GetSceneController().GetMenuScene()._components._goBtnLuckyWheelPS.GetComponent<ParticleSystem>().Play();
				GetSceneController().GetMenuScene()._components._goBtnLuckyWheelGlow.SetActive(true);
				GetSceneController().GetMenuScene()._components._goBtnLuckyWheelLabel.GetComponent<TextMeshPro>().text = string.Empty;
			}
			else
			{
				//not loaded yet, loading it now
				if(!GetSceneController().GetMenuScene()._components._goBtnLuckyWheel.activeInHierarchy)
				{
					GetSceneController().GetMenuScene()._components._goBtnLuckyWheel.SetActive(true);
					GetSceneController().GetMenuScene()._components._goBtnLuckyWheelLabel.SetActive(true);
					GetSceneController().GetMenuScene()._components._goBtnLuckyWheelPS.SetActive(true);
				}

				GetSceneController().GetMenuScene()._components._goBtnLuckyWheelPS.GetComponent<ParticleSystem>().Stop();
				GetSceneController().GetMenuScene()._components._goBtnLuckyWheelGlow.SetActive(false);
				//format it as 00:00:00 (hours - minutes - seconds)
				TimeSpan time = TimeSpan.FromSeconds(PlayerPrefs.GetInt("DailyTimer", 0) - cur_time + 1);
				string time_string = string.Empty;

				// Whole hours (TotalHours): just after a spin the 24 h left read 24:00:01, not 00:00:01.
				if ((int)time.TotalHours < 10)
					time_string += "0" + (int)time.TotalHours + ":";
				else
					time_string += (int)time.TotalHours + ":";

				if (time.Minutes < 10)
					time_string += "0" + time.Minutes + ":";
				else
					time_string += time.Minutes + ":";

				if (time.Seconds < 10)
					time_string += "0" + time.Seconds;
				else
					time_string += time.Seconds;

				GetSceneController().GetMenuScene()._components._goBtnLuckyWheelLabel.GetComponent<TextMeshPro>().text = time_string;
			}

			skipUpdate = 15;
		}
		else
			skipUpdate -= 1;

		// While the wheel is unlocked, restarts the button's particles on any frame they have
		// stopped, so the ready effect keeps looping.
		if(PlayerPrefs.GetInt("firstLuckyWheel", 0) == 2 && PlayerPrefs.GetInt("luckyWheel", 0) == 1)
		{
			if(!GetSceneController().GetMenuScene()._components._goBtnLuckyWheelPS.GetComponent<ParticleSystem>().isPlaying)
				GetSceneController().GetMenuScene()._components._goBtnLuckyWheelPS.GetComponent<ParticleSystem>().Play();
		}

		//simulate back button key press for android
		if(_bEnableInput)
			_scrControllerButtons.HardwareBackButton();
	}
	
	/// <summary>
	/// initManager runs before initControllers so the config getters already work when the
	/// controllers receive this object. Each SetInt call writes the key's current value, or 0 when
	/// it is absent, so both keys exist afterwards.
	/// </summary>
	private void init() {
		initVars();
		initManager();
		initControllers();

		PlayerPrefs.SetInt("luckyWheel", PlayerPrefs.GetInt("luckyWheel", 0));
		PlayerPrefs.SetInt("firstLuckyWheel", PlayerPrefs.GetInt("firstLuckyWheel", 0));

		StartCoroutine(WaitForShowMenu());
	}

	IEnumerator WaitForShowMenu()
	{
		//wait a bit so everything is loaded
		yield return new WaitForSeconds(0.5f);

		// && binds tighter than ||, so the wheel start scene opens for luckyWheel 1 with
		// firstLuckyWheel 2, or for firstLuckyWheel 1 alone; every other state goes home.
		if(PlayerPrefs.GetInt("luckyWheel", 0) == 1 && PlayerPrefs.GetInt("firstLuckyWheel", 0) == 2 || PlayerPrefs.GetInt("firstLuckyWheel", 0) == 1)
			_scrControllerScenes.SetSceneLuckyWheelStart();
		else
			_scrControllerScenes.SetSceneHome();
	}

	
	private void initVars() {
		_bEnableInput 	= true;
	}
	
	private void initManager() {
		_configManager 			= _components._goManager.GetComponent<ConfigManager>();
		_configManager.Init();
	}
	
	private void initControllers() {
		_scrControllerButtons 	= _controllers._goControllerButtons.GetComponent<ButtonsController>();
		_scrControllerCamera	= _controllers._goControllerCamera.GetComponent<CameraController>();
		_scrControllerMusic		= _controllers._goControllerMusic.GetComponent<MusicController>();
		_scrControllerScenes	= _controllers._goControllerScenes.GetComponent<ScenesController>();
		
		_scrShakeCamera 		= _components._goMainCamera.GetComponent<ShakeCamera>();
		
		_scrControllerButtons.Init(this);
		_scrControllerScenes.Init(this);
		_scrControllerMusic.Init(this);
	}
	
	/// <summary>
	/// Pausing the app during a game scene acts like the back button, subject to BackButton's own
	/// input check.
	/// </summary>
	private void OnApplicationPause(bool _bPause) {
		//test for back button
		if(true == _bPause && true == _scrControllerScenes.IsGameScene())
			_scrControllerButtons.BackButton();
	}
	
	public void QuitApplication() {
		Application.Quit();	
	}
	
	public void ShakeCamera() {
		_scrShakeCamera.startShake();
	}
	
	/// <summary>
	/// Must be run with StartCoroutine. Inverts _bEnableInput, waits _fDelay seconds and inverts it
	/// again, so the flag ends as it began; then it sets ButtonsController's separate flag to
	/// false.
	/// </summary>
	public IEnumerator PauseInput(float _fDelay){
		_bEnableInput = !_bEnableInput;
		
		yield return new WaitForSeconds(_fDelay);
		
		_bEnableInput = !_bEnableInput;
		_scrControllerButtons.SetEnableInput(false);
	}
	
	public bool IsEnableMusic() {
		return GetMusicController().IsEnableMusic();
	}
	
	public bool IsEnableSounds() {
		return GetMusicController().IsEnableMusic();
	}
	
	public ButtonsController GetButtonController() {
		return _scrControllerButtons;
	}
	
	public ScenesController	GetSceneController() {		
		return _scrControllerScenes;
	}
	
	public MusicController GetMusicController() {
		return _scrControllerMusic;
	}
	
	public ConfigManager GetConfigManager() {
		return _configManager;
	}
	
	public AppConfig GetConfigApp() {
		return _configManager._confApp;
	}
	
	public LevelConfig GetConfigLevel() {		
		return _configManager._confLevel;
	}	

	public TextConfig GetConfigTexts(){
		return _configManager._confText;
	}
	
	public GameConfig GetConfigGame() {
		return _configManager._confGame;
	}

	public CameraController GetCameraController() {
		return _scrControllerCamera;
	}
}
