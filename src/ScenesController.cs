using UnityEngine;
using System.Collections;

public class ScenesController : MonoBehaviour {

	public ApplicationScenes 	_scenes;
	[Header("Actual showed scene")]
	public eScenes				_eActualScene;
	
	private AppController		_appController;
	private Scene 				_scrSceneActual;
	private SceneMenu 			_scrSceneMenu;
	private SceneSelectLevel 	_scrSceneSelectLevel;
	public	SceneGame			_scrSceneGame;
	private SceneGamePause 		_scrSceneGamePause;
	private SceneGameOver 		_scrSceneGameOver;
	private SceneInstruction 	_scrSceneInstruction;
	private SceneAbout			_scrSceneAbout;
	private SceneLevel			_scrSceneLevel;
	private SceneLuckyWheel     _scrSceneLuckyWheel;

	public bool					_bSceneGame; // ak sa rata o neslusnu scenu patriacu k hre ktora je priamo zobrazena v hre

	public GameObject _goBackground;
	public GameObject _goLightGlow;
	tk2dSprite 		  _sprLightGlow;
	float lerpDuration = 5;
	bool cameraUp = true;
	private Animation _animBackground;
	private bool gameTransition;
	private float gameTransitionTimer;
	private float lerpToPosition;
	private float lerpTimer;
	private bool lerping;

	private Color glowColor;
	private float glowIntensity;

	Scene _oldScene;

	public void Init( AppController _AppController ) {
		_appController = _AppController;

		initVars();
		initComponents();
		initScenes();
		deactivateScene();	
	}

	// cistenie a restartovanie premennych pre kazdu scenu
	void initVars() {
		_scrSceneActual = null;
		setScene( eScenes._eSceneEmpty );		
	}

	// vytvaranie a nacitanie odkazov na komponenty udalosti na jednotlivych scenach
	void initComponents() {
		_scrSceneMenu 			= _scenes._goSceneMenu.GetComponent<SceneMenu>();
		_scrSceneSelectLevel 	= _scenes._goSceneSelectLevel.GetComponent<SceneSelectLevel>();
		_scrSceneGame 			= _scenes._goSceneGame.GetComponent<SceneGame>();
		_scrSceneGamePause 		= _scenes._goSceneGamePause.GetComponent<SceneGamePause>();
		_scrSceneGameOver 		= _scenes._goSceneGameOver.GetComponent<SceneGameOver>();
		_scrSceneInstruction 	= _scenes._goSceneInstruction.GetComponent<SceneInstruction>();
		_scrSceneAbout 			= _scenes._goSceneAbout.GetComponent<SceneAbout>();
		_scrSceneLevel			= _scenes._goSceneLevel.GetComponent<SceneLevel>();
		_scrSceneLuckyWheel     = _scenes._goSceneLuckyWheel.GetComponent<SceneLuckyWheel>();
		_animBackground       	= _goBackground.GetComponent<Animation>();
		_sprLightGlow       	= _goLightGlow.GetComponent<tk2dSprite>();
	}

	// inicializovanir vsetkych scen
	void initScenes() {
		_scrSceneMenu.Init( _appController );
		_scrSceneSelectLevel.Init( _appController );
		_scrSceneGame.Init( _appController );
		_scrSceneGamePause.Init( _appController );
		_scrSceneGameOver.Init( _appController );
		_scrSceneInstruction.Init( _appController );
		_scrSceneAbout.Init( _appController );
		_scrSceneLevel.Init( _appController );
		_scrSceneLuckyWheel.Init( _appController );
	}

	// deaktivovanie vsetkyh scen
	void deactivateScene() {
		_scrSceneMenu.Deactivate();
		_scrSceneSelectLevel.Deactivate();
		_scrSceneGame.Deactivate();
		_scrSceneGamePause.Deactivate();
		_scrSceneGameOver.Deactivate();
		_scrSceneInstruction.Deactivate();
		_scrSceneAbout.Deactivate();
		_scrSceneLevel.Deactivate();
		_scrSceneLuckyWheel.Deactivate();
	}

	// subscribe for swipe event
	protected virtual void OnEnable()
	{
		Lean.Touch.LeanTouch.OnFingerSwipe += OnFingerSwipe;
		Lean.Touch.LeanTouch.OnFingerTap += OnFingerTap;
	}
	
	// unsubscribe for swipe event
	protected virtual void OnDisable()
	{
		Lean.Touch.LeanTouch.OnFingerSwipe -= OnFingerSwipe;
		Lean.Touch.LeanTouch.OnFingerTap -= OnFingerTap;
	}

	public void OnFingerSwipe(Lean.Touch.LeanFinger finger)
	{
		// If this is the only finger on the screen
		if (GetActualScene() == eScenes._eSceneSelectLevel && Lean.Touch.LeanTouch.GetFingers(false).Count == 1)
		{
			var swipe = finger.SwipeScreenDelta;
			
			if (swipe.y > Mathf.Abs(swipe.x))
			{
				// swipe next level set
				_appController.GetSceneController().GetSelectLevelScene().PlayAudio();
				_appController.GetSceneController().GetSelectLevelScene().NextLevelSet();
			}
			
			if (swipe.y < -Mathf.Abs(swipe.x))
			{
				// swipe previous level
				_appController.GetSceneController().GetSelectLevelScene().PlayAudio();
				_appController.GetSceneController().GetSelectLevelScene().PreviousLevelSet();
			}
		}
	}

	public void OnFingerTap(Lean.Touch.LeanFinger finger)
	{
		// A tap closes the wheel only after the wheel marks itself closable; the flag is cleared
		// first so one tap cannot trigger two scene changes.
		if (GetActualScene() == eScenes._eSceneLuckyWheel && Lean.Touch.LeanTouch.GetFingers(false).Count == 1 && _appController.GetSceneController().GetLuckyWheelScene().GetCloseWheel())
		{
			_appController.GetSceneController().GetLuckyWheelScene().SetCloseWheel(false);
			// Coming from game over, closing the wheel goes to level selection; from anywhere else
			// it goes to the menu.
			if (_oldScene == _scrSceneGameOver)
				SetActualScene(eScenes._eSceneSelectLevel, _scrSceneSelectLevel, _scrSceneActual);
			else
				SetActualScene(eScenes._eSceneMenu, _scrSceneMenu, _scrSceneActual);
			_appController.GetSceneController().GetLuckyWheelScene()._components._goWinWindow.transform.localScale = Vector3.zero;
		}
	}

	// metoda slui pre nastavenie aktualnej sceny za scenu menu
	public void SetSceneHome() {
		SetActualScene(eScenes._eSceneMenu, _scrSceneMenu, null);
	}

	// metoda slui pre nastavenie aktualnej sceny za scenu kolesa stastia pri starte
	public void SetSceneLuckyWheelStart() {
		SetActualScene(eScenes._eSceneLuckyWheel, _scrSceneLuckyWheel, null);
	}

	// metoda slui pre nastavenie aktualnej sceny za scenu vyber levelov z herneho stavu
	public void SetSceneHomeFromGame() {
		// Frees the game and hides its object before the scene change, and clears _bSceneGame so
		// back navigation no longer treats screens as part of the game.
		FreeGame();
		_scrSceneGame.gameObject.SetActive( false );
		SetActualScene(eScenes._eSceneSelectLevel, _scrSceneSelectLevel, _scrSceneActual);
		SetSceneGame( false );
	}

	// metoda slui pre nastavenie aktualnej sceny za scenu o aplikacii
	public void SetSceneAbout() {
		SetActualScene(eScenes._eSceneAbout, _scrSceneAbout, _scrSceneActual);
	}

	// metoda slui pre nastavenie aktualnej sceny za instrukcna scenu
	public void SetSceneInstruction() {
		SetActualScene(eScenes._eSceneInstruction, _scrSceneInstruction, _scrSceneActual);
	}

	public void SetSceneLuckyWheel()
	{
		_appController.GetMusicController().PlayMenu();
		SetActualScene(eScenes._eSceneLuckyWheel, _scrSceneLuckyWheel, _scrSceneActual);
	}

	// metoda slui pre nastavenie aktualnej sceny za scenu vyber levelov
	public void SetSceneSelectLevels() {
		SetActualScene(eScenes._eSceneSelectLevel, _scrSceneSelectLevel, _scrSceneActual);
	}

	// metoda slui pre nastavenie aktualnej sceny za scenu s levelmi
	public void SetSceneLevel(int _iSelectedLevel) {
		_scrSceneLevel.SetViewLevel(_iSelectedLevel);
		SetActualScene(eScenes._eSceneLevel, _scrSceneLevel, _scrSceneActual);
	}

	// metoda slui pre nastavenie aktualnej sceny za scenu hry s nacitanym levelom podla cesty v premenej _sLevelPath
	public void SetSceneGame( string _sLevelPath, bool next ) {
		SetActualScene(eScenes._eSceneGame, _scrSceneGame, _scrSceneActual);
		if (next)
		{
			_scrSceneGame.StartGame( _sLevelPath, next );
		}
		else
		{
			StartCoroutine(StartGameDelay(_sLevelPath, next));
		}
	}

	private IEnumerator StartGameDelay(string _sLevelPath, bool next)
	{
		yield return new WaitForSeconds(1f);
		_scrSceneGame.StartGame( _sLevelPath, next );
	}

	// restart hernej scene a vsetkych udalosti ktore na nej vsacaju
	public void SetSceneGameRestart(bool pauseRestart) {
		SetActualScene(eScenes._eSceneGame, _scrSceneGame, _scrSceneActual);
		_scrSceneGame.RestartGame(pauseRestart);
	}

	// metoda slui pre nastavenie aktualnej sceny za scenu pauzy hry
	public void SetSceneGamePause() {
		// Pressed during the game, the pause screen is marked as part of the game, so instructions
		// or about opened from it return to pause.
		if (_eActualScene == eScenes._eSceneGame)
		{
			SetSceneGame(true);
		}
		else
		{
			SetSceneGame(false);
		}
		SetActualScene(eScenes._eSceneGamePause, _scrSceneGamePause, _scrSceneActual);
	}

	// metoda slui pre nastavenie aktualnej sceny za scenu game over
	public void SetSceneGameOver( eGameMode _eMode, bool _bWin, int _iEarnedScore, int _iEarnedStars, int movesCounter, int scoreBeforeHappy ) {
		_appController.GetMusicController().PlayResult();
		_scrSceneGameOver.SetGameOverProperties( _eMode, _bWin, _iEarnedScore, _iEarnedStars, movesCounter, scoreBeforeHappy );		
		// The level is over: the result screen and what follows it are no longer part of the game.
		SetSceneGame( false );
		// Game over always treats the game scene as the old scene, whatever is current.
		SetActualScene( eScenes._eSceneGameOver, _scrSceneGameOver, _scrSceneGame );		
	}
	
	// metoda slui pre skryvanie zoznamu cielov v hernom stave
	public void HideSceneLevelGoals() {
		_scrSceneGame.HideGoal();
	}
	
	// metoda slui pre zistenie, ci je level vyhraty
	public bool IsLevelWin() {
		return _scrSceneGameOver.IsWinLevel();
	}

	// nastavneie pozicii jednotlivych scen
	void SetPositions( float x ) {
		_scrSceneGame.SetPositions( x );
		_scrSceneGamePause.SetPositions( x );
		_scrSceneGameOver.SetPositions( x );
		_scrSceneInstruction.SetPositions( x );
		_scrSceneAbout.SetPositions( x );
		_scrSceneLevel.SetPositions( x );
		_scrSceneLuckyWheel.SetPositions( x );
	}
	
	// vykonava sa v kadom frame
	void Update() {
		if (lerping)
		{
			if (lerpTimer < lerpDuration)
			{
				// When the camera is closer to the target than this frame's deltaTime, the timer
				// advances by the remaining distance instead, so the last steps are small.
				if (Time.deltaTime > Mathf.Abs(Camera.main.transform.localPosition.y - lerpToPosition))
				{
					lerpTimer += Mathf.Abs(Camera.main.transform.localPosition.y - lerpToPosition);
				}
				else
				{
					lerpTimer += Time.deltaTime;
				}
				float perc = lerpTimer/lerpDuration;
				// Quintic smootherstep (6t^5 - 15t^4 + 10t^3) of the elapsed fraction; e.g. perc
				// 0.5 gives 0.5, perc 0.25 gives about 0.10. The lerp runs from the current
				// position each frame, so the camera eases in faster than the curve alone
				// suggests.
				perc = (perc*perc*perc * (perc* (6f*perc -15f) + 10f));
				Camera.main.transform.localPosition = Vector3.Lerp(Camera.main.transform.localPosition, new Vector3(0,lerpToPosition,Camera.main.transform.localPosition.z), perc);
			}
			else
			{
				lerping = false;
			}
		}
		
		// Alpha swings between 0.5 and 1 with a period of 10 s, while the tint swings between warm
		// white and white with a period of 20 s.
		glowIntensity = Mathf.PingPong(Time.time / 10f, 0.5f) + 0.5f;
		glowColor = _sprLightGlow.color;
		glowColor = Color.Lerp(new Color32(255, 242, 223, 255), Color.white, Mathf.PingPong(Time.time / 10f, 1f));
		glowColor.a = glowIntensity;
		_sprLightGlow.color = glowColor;
		
		// Fade runs in three phases: mask rises 0 to 1 over the first second, holds between 1 and
		// 1.4 s, then falls 1 to 0 over the next second; gameTransition clears only once the fall
		// passes its end.
		if (gameTransition)
		{
			gameTransitionTimer += Time.deltaTime;
			if (gameTransitionTimer <= 1f)
			{
				var mask = gameTransitionTimer;
				// gameTransitionTimer is at most 1 inside this branch, so mask never exceeds 1
				// here.
				if (mask > 1)
				{
					mask = 1;
				}
				mask = (mask*mask*mask * (mask* (6f*mask -15f) + 10f));
				_appController._components._goMainCamera.GetComponent<ScreenTransitionImageEffect>().maskValue = mask;
			}
			else if (gameTransitionTimer >= 1.4f)
			{
				// Elapsed time since the hold ended; e.g. timer 1.9 gives 0.5, eased to 0.5, and
				// the mask shown is 1 - 0.5 = 0.5.
				var mask = gameTransitionTimer - 1.4f;
				if (mask > 1)
				{
					mask = 1;
					gameTransition = false;
				}
				mask = (mask*mask*mask * (mask* (6f*mask -15f) + 10f));
				mask = 1f - mask;
				_appController._components._goMainCamera.GetComponent<ScreenTransitionImageEffect>().maskValue = mask;
			}
		}
	}

	private bool menuShown;

	/// <summary>
	/// Waits until the old scene has hidden before moving the camera, so the pan starts after the
	/// outgoing screen is gone. oldScene must not be null here; SetActualScene only starts this
	/// coroutine when it isn't.
	/// </summary>
	private IEnumerator cameraTransition(Scene oldScene, Scene newScene)
	{
		if (oldScene == _scrSceneLuckyWheel && newScene == _scrSceneMenu)
		{
			yield return new WaitForSeconds((oldScene.GetHideTime()+0.2f));	
		}
		else if (oldScene == _scrSceneLuckyWheel && newScene == _scrSceneSelectLevel)
		{
			yield return new WaitForSeconds((oldScene.GetHideTime()+0.5f));	
		}
		else if (oldScene == (_scrSceneGamePause) && newScene == (_scrSceneSelectLevel))
		{
			yield return new WaitForSeconds(1f);	
		}
		else
		{
			yield return new WaitForSeconds(oldScene.GetHideTime());			
		}
		
		// Every scene except level selection keeps the camera at the top (y = 0); level selection
		// moves it down to y = -19. The background animation and pan play only when the camera
		// actually changes side.
		if (newScene == _scrSceneMenu || newScene == _scrSceneGame || newScene == _scrSceneGamePause || newScene == _scrSceneGameOver || newScene == _scrSceneLevel || newScene == _scrSceneLuckyWheel || newScene == _scrSceneInstruction || newScene == _scrSceneAbout)
		{
			// Menu particles are started once here; the first menu show from SetActualScene with
			// no old scene sets this flag too.
			if (!menuShown)
			{
				_appController.GetSceneController().GetMenuScene().PlayMenuParticles();
				menuShown = true;
			}

			_appController.GetSceneController().GetLuckyWheelScene().PlayParticles();
			
			if (!cameraUp)
			{
				_animBackground.Play("mainBackgroundUp");
				// Skips a restart of the pan when the target is already set, so a running pan is
				// not reset.
				if (lerpToPosition != 0)
				{
					lerpToPosition = 0;
					lerping = true;
					lerpTimer = 0;
				}
				cameraUp = true;
			}
		}
		else if (newScene == _scrSceneSelectLevel && cameraUp)
		{
			_animBackground.Play("mainBackgroundDown");
			if (lerpToPosition != -19)
			{
				lerpToPosition = -19;
				lerping = true;
				lerpTimer = 0;
			}
			cameraUp = false;
		}
	}

	/// <summary>
	/// Changes the current scene. _scrOldScene may be null on first entry; in that case nothing is
	/// hidden, no camera transition runs, and input is paused only for the new scene's show time.
	/// The game/pause pair is matched by GameObject name, so renaming those objects changes which
	/// branch runs.
	/// </summary>
	public void SetActualScene(eScenes _eScene, Scene _scrNewScene, Scene _scrOldScene) {
		_oldScene = _scrOldScene;

		// Input is enabled first; the branches below pause it again with PauseInput for the length
		// of the transition.
		_appController.GetButtonController().SetEnableInput(true);
		float timeout = 0f;
		// ak sa rata o prechod zo scene hry do pauzy a z pauzy naspat
		if( _scrOldScene != null && _eScene == eScenes._eSceneGamePause && _scrOldScene.name.Equals("2.SceneGame") )
		{ 	
			_scrSceneGame.GamePause();
			_eActualScene = _eScene;
			_scrSceneActual = _scrNewScene;
			if ( _scrOldScene != null ) {
				_scrSceneActual.Show();
				StartCoroutine(_appController.PauseInput( timeout + _scrSceneActual.GetShowTime() ));
			}
		}
		else if (_scrOldScene != null && _eScene == eScenes._eSceneGame && _scrOldScene.name.Equals("3.SceneGamePause") )
		{
			_eActualScene = _eScene;
			if ( _scrOldScene != null )
			{ 
				timeout = _scrOldScene.GetHideTime();
				_appController.GetSceneController()._scrSceneGamePause.SetMaskShown( false );
				StartCoroutine( _scrOldScene.HideWithDelay( 0.2f, _scrSceneGame ) );
			}
			_scrSceneActual = _scrNewScene;
			_appController.GetButtonController().SetEnableInput(false);
			
		}
		else
		{
			_eActualScene = _eScene;

			if ( _scrOldScene != null )
			{	
				if ( _scrOldScene == _scrSceneMenu )
				{			
					timeout = _scrOldScene.GetHideTime();
					_scrOldScene.HideAndDeactivate();
				}
				else if (_scrOldScene == _scrSceneGameOver && _scrNewScene == _scrSceneSelectLevel)
				{
					timeout = _scrOldScene.GetHideTime();
					_scrOldScene.HideWithDealey(1f);
				}
				else if (_scrOldScene == _scrSceneLuckyWheel)
				{
					timeout = _scrOldScene.GetHideTime() + 0.5f;
					_scrOldScene.HideWithDealey(timeout);
				}
				else
				{
					timeout = _scrOldScene.GetHideTime();
					_scrOldScene.HideAndDeactivate();
				}
			}

			_scrSceneActual = _scrNewScene;
			if ( _scrOldScene != null )	{
				lerpDuration = 5f;
				// These pairs also play the full-screen fade and shorten the camera pan from 5 s
				// to 1.5 s.
				if ((_scrOldScene == (_scrSceneSelectLevel) && _scrSceneActual == (_scrSceneGame)) ||
				    ((_scrOldScene == (_scrSceneGamePause) && _scrSceneActual == (_scrSceneSelectLevel)) ||
				 (_scrOldScene == (_scrSceneGameOver) && _scrSceneActual == (_scrSceneSelectLevel)) ||
				 (_scrOldScene == (_scrSceneLuckyWheel)))) {
					gameTransition = true;
					gameTransitionTimer = 0f;
					lerpDuration = 1.5f;
				}
				StartCoroutine(cameraTransition(_scrOldScene, _scrSceneActual));

				if (_scrSceneActual == _scrSceneLuckyWheel)
				{
					StartCoroutine(_appController.GetSceneController().GetLuckyWheelScene().PlayEnterAudio(timeout));					
					StartCoroutine(_appController.GetSceneController().GetLuckyWheelScene().KuriatkoShow(1.5f));
				}

				// The menu appears 0.5 s after the old scene has hidden; input stays paused until
				// the old scene's hide time plus the menu's show time.
				if ( _scrSceneActual == _scrSceneMenu ) {
					_scrSceneActual.ShowWithDealey( timeout + 0.5f );
					StartCoroutine( _appController.PauseInput( timeout + _scrSceneActual.GetShowTime() ) );
				}
				else if( _scrSceneActual == _scrSceneMenu ){
					if (_scrOldScene == _scrSceneSelectLevel)
					{
						_scrSceneActual.Activate();
					}
					else
					{
						StartCoroutine( ActivateWithDelay( _scrSceneActual, timeout ) );
					}
					StartCoroutine( _appController.PauseInput( timeout ) );
				}

				// Every other scene shows as soon as the old one has hidden, and input is paused
				// for the hide time plus the new scene's show time.
				if (_scrSceneActual != _scrSceneMenu)
				{
					if (_scrSceneActual == _scrSceneGameOver)
					{
						_scrSceneActual.ShowWithDealey( timeout );
					}
					else
					{
						_scrSceneActual.ShowWithDealey( timeout );
					}
					
					if (_scrSceneActual == _scrSceneLuckyWheel && _scrOldScene == _scrSceneMenu) {
						StartCoroutine(_appController.PauseInput(timeout + _scrSceneActual.GetShowTime()));
					}
					else
					{
						StartCoroutine( _appController.PauseInput( timeout + _scrSceneActual.GetShowTime() ));
					}
				}
			}
			else {
				if( _scrSceneActual == _scrSceneMenu ){
					_scrSceneActual.ShowWithDealey(timeout);
					menuShown = true;
				}
				else if (_scrSceneActual == _scrSceneLuckyWheel)
				{
					StartCoroutine(_appController.GetSceneController().GetLuckyWheelScene().PlayEnterAudio(0));
					StartCoroutine(_appController.GetSceneController().GetLuckyWheelScene().KuriatkoShow(1f));
					// On a start with no previous scene, the lucky wheel shows after 0.5 s and its
					// enter audio plays at once.
					_scrSceneActual.ShowWithDealey(timeout + 0.5f);
				}
				else
					_scrSceneActual.Show();

				StartCoroutine( _appController.PauseInput( _scrSceneActual.GetShowTime() ) );
				_appController.GetSceneController().GetMenuScene().PlayMenuParticles();
				_appController.GetSceneController().GetLuckyWheelScene().PlayParticles();
			}
		}
	}

	/// <summary>
	/// Back navigation. Leaving game over frees the game first. An open reward on game over is
	/// closed instead of changing scene (the game is not freed then, so Restart still works), and
	/// the back action never leaves the lucky wheel.
	/// </summary>
	private void setPrewiousScene() {
		if ( _eActualScene == eScenes._eSceneGameOver && !GetGameOverScene().IsRewardShown() ){
			FreeGame();
		}
			
		// ak sa rata o scenu levelu, tak sa vrati naspat do hry, pretoze level moze byt zobrazeny aj v hernom stave
		if( _bSceneGame ) {
			SetActualScene( _scrSceneActual.GetParentScene(), getScene( _scrSceneActual.GetScene() ), _scrSceneActual );
		} else {

			if( _eActualScene == eScenes._eSceneGame ){
				SetSceneGame( true );
			}
			else if( _eActualScene == eScenes._eSceneGamePause ){
				// The game object is reactivated 1.2 s later, after the pause screen has had time
				// to hide.
				StartCoroutine( ReturnToGame() );
			}
			else if( _eActualScene == eScenes._eSceneGameOver ){
				if( GetGameOverScene().IsRewardShown() ) {
					GetGameOverScene().HideReward();
					return; 
				}
				_appController.GetMusicController().PlayMenu();
			}

			if (!_scrSceneActual.name.Equals ("9.SceneLuckyWheel")) {
				SetActualScene (_scrSceneActual.GetParentScene (), getScene (_scrSceneActual.GetScene ()), _scrSceneActual);
			}
		}
	}

	private IEnumerator ReturnToGame()
	{
		yield return new WaitForSeconds(1.2f);
		_scrSceneGame.gameObject.SetActive( true );
	}

	// navratenie prislusanej scene podla zadaneho nazvu
	Scene getScene( eScenes _scene ) {
		if( _eActualScene == eScenes._eSceneMenu ){
			return _scrSceneMenu;
		}
		else if( _eActualScene == eScenes._eSceneInstruction ){
			if( _bSceneGame ){
				return _scrSceneGamePause;
			}
			return _scrSceneMenu;
		}
		else if( _eActualScene == eScenes._eSceneAbout ){
			if( _bSceneGame ){
				return _scrSceneGamePause;
			}
			return _scrSceneMenu;
		}
		else if( _eActualScene == eScenes._eSceneSelectLevel ){
			return _scrSceneMenu;
		}
		else if( _eActualScene == eScenes._eSceneGame ){
			return _scrSceneGamePause;
		}
		else if( _eActualScene == eScenes._eSceneGamePause ){
			return _scrSceneGame;
		}
		else if( _eActualScene == eScenes._eSceneGameOver ){
			return _scrSceneSelectLevel;
		}
		else if( _eActualScene == eScenes._eSceneLevel ){
			return _scrSceneSelectLevel;
		}else
		return _scrSceneMenu;
	}
	
	// metoda zavola ulozenu predchadzajucu scenu
	public void CallPrewiousScene() {
		// On the menu, back toggles the quit prompt instead of navigating.
		if ( _eActualScene == eScenes._eSceneMenu ) {
			if ( !_appController.GetSceneController().GetMenuScene().IsQuitShown() ) {
				_appController.GetSceneController().GetMenuScene().ShowQuit();
			} else {
				_appController.GetSceneController().GetMenuScene().HideQuit();
			}			
		} else {
			setPrewiousScene();
		}
	}
	
	// deaktivacia sceny s odlozenim zadaneho casu
	IEnumerator DeactivateWithDelay( Scene scene, float delay ) {
		yield return new WaitForSeconds( delay );
		scene.Deactivate();
	}

	// aktivacia sceny s odlozenim zadaneho casu
	IEnumerator ActivateWithDelay( Scene scene, float delay ) {
		yield return new WaitForSeconds( delay );
		scene.Activate();
	}

	// metoda pre zistenie, ci ideme do hry
	public bool IsGameScene() {
		return _eActualScene == eScenes._eSceneGame;
	}

	// metoda pre zistenie, ci je aktualna scena pauza hry
	public bool IsGamePause() {
		return _eActualScene == eScenes._eSceneGamePause;
	}

	// slúti pre nastavenie aktualnej sceny
	void setScene( eScenes _eNewScene ) {
		_eActualScene = _eNewScene;
	}	

	// metoda vracia aktualnu scenu
	public eScenes GetActualScene( ) {
		return _eActualScene;
	}
	
	// metoda vracia scenu menu
	public SceneMenu GetMenuScene() {
		return _scrSceneMenu;
	}

	// metoda vracia scenu vyber levelov
	public SceneSelectLevel GetSelectLevelScene() {
		return _scrSceneSelectLevel;
	}

	// metoda vracia scenu kolesa stastia
	public SceneLuckyWheel GetLuckyWheelScene() {
		return _scrSceneLuckyWheel;
	}
	
	// metoda vracia scenu game over
	public SceneGameOver GetGameOverScene() {
		return _scrSceneGameOver;
	}
	
	// metoda vracia scenu pauzy hernej plochy
	public SceneGamePause GetGamePauseScene() {
		return _scrSceneGamePause;
	}
	
	// metoda zavola metodu FreeMemory na aktualnej scene a vyprazdni pamat od premennych
	public void FreeSceneMemory() {
		_scrSceneActual.FreeMemory();
	}
	
	// metoda zavola metodu FreeMemory na scene hernej plochy a vyprazdni pamat od premennych tejto sceny
	public void FreeGame() {
		_scrSceneGame.FreeMemory();
	}

	// nastavenie ci je scena zlozena z inych scen
	void SetSceneGame( bool _enable ) {
		_bSceneGame = _enable;
	}
}

[System.Serializable]
public class SceneAnimations
{
	public AnimationClip 	_acShow;
	public AnimationClip 	_acHide;
}

[System.Serializable]
public class SceneSounds
{
	public AudioClip 		_acShow;
	public AudioClip 		_acHide;
}
