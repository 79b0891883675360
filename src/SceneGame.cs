/*
 * Runs one level of a tile-matching board game. It loads the level configuration and picks one of
 * five modes: time, downfall, escape, blocks or plain moves. For that mode it fills the top-bar
 * labels, then tracks score, moves and the mode's goal counter while the Game component drives the
 * board. Game reports back through incScore, updateMoves, the update*Count methods and
 * CheckGameOver; every frame Update drains pending score into the shown score, refreshes the star
 * bar and reacts to the static game state. Init must run once before StartGame or RestartGame, and
 * the state turns to play only after the goal window is hidden. setFinalPropery ends a round by
 * recording stars, locking the boosters and asking the scene controller for the game-over scene at
 * most once per round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class SceneGame : Scene
{
	/// <summary>
	/// References to the scene's objects; initComponents reads every label, animation, sprite and
	/// button from here, so each referenced object must carry the component fetched for it.
	/// </summary>
	public SceneGameComponents _components;

	/// <summary>
	/// Returned by IsEnableControlls and isEnableControlls; ShowGame, WaitShowGame and HideGame set
	/// it true, and HideForceGame sets it false.
	/// </summary>
	private bool _bIsEnableControls;

	/// <summary>
	/// Once set by setDownfallProperty, updateMoves and setGameProperty keep downfall spawning
	/// disabled; resetVar clears it for each round.
	/// </summary>
	public bool _bDownfallObjWasDefined = false;

	private bool _bStar1WasPlayed = false;

	private bool _bStar2WasPlayed = false;

	private bool _bStar3WasPlayed = false;

	private int _iActualLevel = 9;
	/// <summary>
	/// Controls how fast updateScore moves pending score into the shown score: with 2, about half
	/// the pending amount moves per frame. resetVar sets it back to 2.
	/// </summary>
	private int _iScoreDivisor = 2;

	/// <summary>
	/// Keeps updateStarbar from reading _configLevel before StartGame has loaded it; FreeMemory
	/// clears it again.
	/// </summary>
	private bool isInited = false;

	/// <summary>
	/// Seconds left in time mode; updateTime counts it down and clamps it at 0. In other modes it
	/// stays 0.
	/// </summary>
	private float _fTimeToEndLevel = 0;

	private float _fElapsedTime = 0;

	private float _fStarDimensionTmpX = 0;

	private float _fStarDimensionX = 0;

	private int _iScore = 0;

	/// <summary>
	/// Score passed to incScore but not yet added to _iScore.
	/// </summary>
	private int _iScoreInc = 0;

	/// <summary>
	/// Moves left. updateMoves lowers it by one per call, and the end checks and playHappyMoment
	/// read it.
	/// </summary>
	private int _iMoves = 0;

	/// <summary>
	/// Block total at the start of blocks mode; the remaining count is kept only as the text of
	/// _fntBlockBlcks.
	/// </summary>
	private int _iBlocks = 0;

	private int _iEscapers = 0;

	private int _iDownfalls = 0;

	private int _iEarnedStars = 0;

	/// <summary>
	/// Moves between two downfall spawns, _iMoves / _iDownfalls: 20 moves and 4 falls give 5.
	/// </summary>
	private int _iStepsPerDownfall = 0;

	private int _iBonusMove = 0;

	private int _iBonusDestroy = 0;

	private int _iBonusRandom = 0;

	private eGameMode _eGameMode;

	/// <summary>
	/// Static, so every instance and other classes (through getGameState) see the same state.
	/// </summary>
	private static GameState _eGameState;

	private Animation _animScore;

	/// <summary>
	/// Chosen per mode by setGameProperty; updateMoves plays it after each move.
	/// </summary>
	private Animation _animMoves;

	/// <summary>
	/// Chosen per mode by setGameProperty, except in moves mode, where it is left unchanged;
	/// playGoalEffect plays it.
	/// </summary>
	private Animation _animGoal;

	private TextMeshPro _fntScore;

	private TextMeshPro _fntMoves;

	private TextMeshPro _fntTime;

	private TextMeshPro _fntBlockMoves;

	private TextMeshPro _fntBlockBlcks;

	private TextMeshPro _fntDownfallDfs;

	private TextMeshPro _fntDownfallMoves;

	private TextMeshPro _fntEscapeEscprs;

	private TextMeshPro _fntEscapeEscprsMoves;

	private TextMeshPro _fntBonusDestroy;

	private TextMeshPro _fntBonusMove;
	private TextMeshPro _fntBonusRandom;

	public SoundGameInfo _sounds;

	private ParticleSystem _psMovesEffect;

	private tk2dTiledSprite _tk2dStarSprite;

	private tk2dClippedSprite _tk2dProgressSprite;

	private tk2dSprite _tk2dStar1;

	private tk2dSprite _tk2dStar2;

	private tk2dSprite _tk2dStar3;

	private ConfigManager _configManager;

	private LevelConfig _configLevel;

	private Animation _animTop;

	private WindowTutorialController _rulesController;

	private WindowGoalController _goalsController;

	[HideInInspector]
	public Game _scrGame;

	private UniversalAVComponents _scrUnvGameArea;

	private UniversalAVComponents _scrUnvTopBar;

	private ButtonFuncion _scrBtnDestroy;

	private ButtonFuncion _scrBtnAddMove;

	private ButtonFuncion _scrBtnRandom;

	private Color warningColor;
	/// <summary>
	/// Timer fed to Mathf.PingPong for the blinking warning colour; in time mode it also paces the
	/// tick sound. stopMovesEffect sets it back to 0.
	/// </summary>
	private float pingPongMoves = 0; 
	/// <summary>
	/// Moves spent when the round first ended; setFinalPropery fills it only while it is still 0,
	/// and it is sent to the game-over scene.
	/// </summary>
	public int movesCounter;
	/// <summary>
	/// Score at the moment the happy state began, sent to the game-over scene together with the
	/// final score.
	/// </summary>
	public int scoreBeforeHappy;
	/// <summary>
	/// Set after the first SetSceneGameOver request, so repeated end checks in a round request the
	/// game-over scene only once.
	/// </summary>
	bool bGameOverProperties;
	/// <summary>
	/// Set by setFinalPropery; once set, the three booster buttons do nothing until resetVar clears
	/// it.
	/// </summary>
	bool blockBoosters;
	/// <summary>
	/// Order matters: initComponents caches the components that initscripts then initialises, and
	/// the bonus labels exist before SetBonusTexts writes them.
	/// </summary>
	public override void Init(AppController _controller)
	{
		base.Init(_controller);

		initVars();
		initComponents();
		initscripts();
		SetBonuses();
		SetBonusTexts();
    }

	private void initVars()
	{
		SetReverseAnimation(false);
		SetShowTime(0.2f);
		SetHideTime(0.2f);
	}

	private void initComponents()
	{
		_scrGame = GetComponent<Game>();
		_configManager = _appController.GetConfigManager();

		_eGameMode = eGameMode.undef;
		SceneGame._eGameState = GameState.init;

		_components._goPauseBtn.GetComponent<ButtonFuncion>().Init();
		_animTop = _components._goGameTopBar.GetComponent<Animation>();
		_goalsController = _components._goWinGoal.GetComponent<WindowGoalController>();
		_rulesController = _components._goWinRules.GetComponent<WindowTutorialController>();

		// _iScore is still 0 here, so the label starts at "0" until updateScore pads it.
		_fntScore = _components._goScore.GetComponent<TextMeshPro>(); _fntScore.text = string.Empty + _iScore;
		_fntMoves = _components._goModeLblMoves.GetComponent<TextMeshPro>();
		_fntTime = _components._goModeLblTime.GetComponent<TextMeshPro>();
		_fntBlockMoves = _components._goModeLblBlocksMoves.GetComponent<TextMeshPro>();
		_fntBlockBlcks = _components._goModeLblBlocksBlocks.GetComponent<TextMeshPro>();
		_fntDownfallDfs = _components._goModeLblDownfallFalls.GetComponent<TextMeshPro>();
		_fntDownfallMoves = _components._goModeLblDownfallMoves.GetComponent<TextMeshPro>();
		_fntEscapeEscprs = _components._goModeLblEscapeEscp.GetComponent<TextMeshPro>();
		_fntEscapeEscprsMoves = _components._goModeLblEscapelMoves.GetComponent<TextMeshPro>();
		_fntBonusDestroy = _components._goBonusDestroyLabel.GetComponent<TextMeshPro>();
		_fntBonusMove = _components._goBonusMoveLabel.GetComponent<TextMeshPro>();
		_fntBonusRandom = _components._goBonusRandomLabel.GetComponent<TextMeshPro>();

		// The score label's parent holds the bump animation that incScore plays.
		_animScore = _components._goScore.transform.parent.GetComponent<Animation>();
		_psMovesEffect = _components._goMoveLess.GetComponent<ParticleSystem>();

		_tk2dStarSprite = _components._goStarBar.GetComponent<tk2dTiledSprite>();
		_tk2dProgressSprite = _components._goProgressBar.GetComponent<tk2dClippedSprite>();

		_tk2dStar1 = _components._goStar1.GetComponent<tk2dSprite>();
		_tk2dStar2 = _components._goStar2.GetComponent<tk2dSprite>();
		_tk2dStar3 = _components._goStar3.GetComponent<tk2dSprite>();

		_scrUnvGameArea = _components._goUnvGameArea.GetComponent<UniversalAVComponents>();
		_scrUnvTopBar = _components._goUnvTopArea.GetComponent<UniversalAVComponents>();
		_scrBtnDestroy = _components._goBonusDestroy.GetComponent<ButtonFuncion>();
		_scrBtnAddMove = _components._goBonusMove.GetComponent<ButtonFuncion>();
		_scrBtnRandom = _components._goBonusRandom.GetComponent<ButtonFuncion>();
	}

	private void initscripts()
	{
		_scrBtnDestroy.Init();
		_scrBtnAddMove.Init();
		_scrBtnRandom.Init();
		_scrUnvGameArea.Init();
		_scrUnvTopBar.Init();
		_goalsController.init();
		_rulesController.init();
	}

	/// <summary>
	/// The level config is loaded before resetVar and setGameProperty because setGameProperty fills
	/// the counters from it after resetVar has zeroed them.
	/// </summary>
	public void StartGame(string _sLevelPath, bool next)
	{
		_configLevel = _appController.GetConfigManager().loadLevelWithPath(_sLevelPath, false);

		resetVar();

		setGameProperty();

		// The game area is at full scale only while startGame builds the board, then set to zero
		// scale until ShowGame calls Show on it.
		_scrUnvGameArea.transform.localScale = Vector3.one;
		_scrGame.startGame (_sLevelPath, this);
		_scrUnvGameArea.transform.localScale = Vector3.zero;

		// top
		_components._goUnvTopArea.transform.localPosition = new Vector3 (0f, 6f, 0f);

		// The next flag only changes the last argument passed to the goal window; both branches
		// are otherwise the same.
		if (next) {
			_goalsController.Show (_configManager, _scrGame.getLevelProp (), false, true);
		} else {
			_goalsController.Show (_configManager, _scrGame.getLevelProp (), false, false);
		}
		// Stars 1 and 2 go back to x 0 and then move along the bar by 6.7 times their threshold's
		// share of the maximum: a minimum of 1000 out of 4000 puts star 1 at 6.7 × 0.25 = 1.675.
		_components._goStar1.transform.localPosition = new Vector3 (0f, _components._goStar1.transform.localPosition.y, _components._goStar1.transform.localPosition.z);
		_components._goStar2.transform.localPosition = new Vector3 (0f, _components._goStar2.transform.localPosition.y, _components._goStar2.transform.localPosition.z);
		_components._goStar1.transform.Translate (6.7f * ((float)_configLevel._iScoreMinimum / _configLevel._iScoreMaximum), 0,0);
		_components._goStar2.transform.Translate (6.7f * ((float)_configLevel._iScoreMedium / _configLevel._iScoreMaximum), 0,0);

		ShowGame();
		isInited = true;
		// The state turns to play only when HideGoal's WaitforShow runs, here 4.7 s plus 0.2 s
		// later, unless HideGoal is called sooner and its StopAllCoroutines cancels this wait.
		StartCoroutine (HideGoalAfterTime (4.7F));
	}

	IEnumerator HideGoalAfterTime(float delay){
		yield return new WaitForSeconds(delay);
		HideGoal ();
	}

	/// <summary>
	/// Same reset path as StartGame, but it keeps the loaded _configLevel and the star positions
	/// and calls restart instead of startGame; pauseRestart only changes the goal's hide delay (2.5
	/// s or 3 s).
	/// </summary>
	public void RestartGame(bool pauseRestart)
	{
		resetVar();

		setGameProperty();

		_scrUnvGameArea.transform.localScale = Vector3.one;

		_scrGame.restart();

		_scrUnvGameArea.transform.localScale = Vector3.zero;

		// top
		_components._goUnvTopArea.transform.localPosition = new Vector3(0f, 6f, 0f);

		// Pausa o goal
		if(pauseRestart){
			_goalsController.Show(_configManager, _scrGame.getLevelProp(), true, false);
			ShowGame ();
			StartCoroutine (HideGoalAfterTime (2.5F));
		} else {
			_goalsController.Show(_configManager, _scrGame.getLevelProp(), true, false);
			ShowGame ();
			StartCoroutine (HideGoalAfterTime (3F));
		}
	}
	public void ShowGame()
	{
		_bIsEnableControls = true;
		_scrUnvGameArea.Show();
		_scrUnvTopBar.Show();
	}
	public void ShowGameWithDelay(float delay)
	{
		StartCoroutine (WaitShowGame(delay));
	}
	/// <summary>
	/// The board's last animation starts at once; controls and the two areas come back only after
	/// the delay.
	/// </summary>
	public IEnumerator WaitShowGame(float delay){
		_scrGame.PlayLastAnimation ();
		yield return new WaitForSeconds (delay);
		_bIsEnableControls = true;
		_scrUnvGameArea.Show();
		_scrUnvTopBar.Show();
	}

	/// <summary>
	/// Hides at once with no animation: the area is set to zero scale and the top bar and pause
	/// button are moved off to fixed positions.
	/// </summary>
	public void HideForceGame()
	{
		_bIsEnableControls = false;
		_scrUnvGameArea.transform.localScale = Vector3.zero;
		_scrUnvTopBar.transform.position = new Vector3 (0, 2.9F, 0);
		_components._goPauseBtn.transform.position = new Vector3 (0, -6F, 0F);
	}

	public void HideGame()
	{
		_bIsEnableControls = true;
		_scrUnvGameArea.Hide();
		_scrUnvTopBar.Hide();
		_components._goPauseBtn.GetComponent<Animation> ().Play ("btnHideScaleDown");
	}

	/// <summary>
	/// updateScore runs in every state, so pending score keeps draining after a round ends. In
	/// pause, pauseGame is called again each frame; in lose, the active mode's counter turns red.
	/// </summary>
	void Update()
	{
		updateScore();

		switch(_eGameState)
		{
		case GameState.init:
			break;
		case GameState.play:
			updateGameplay();
			break;
		case GameState.pause:
			_scrGame.pauseGame();
			break;
		case GameState.happy:
			stopMovesEffect ();
			break;
		case GameState.win:
			stopMovesEffect ();
			break;
		case GameState.lose:
			switch (_eGameMode) {
			case eGameMode.moves:
				_fntMoves.color = Color.red;
				break;
			case eGameMode.block:
				_fntBlockMoves.color = Color.red;
				break;
			case eGameMode.downfall:
				_fntDownfallMoves.color = Color.red;
				break;
			case eGameMode.escape:
				_fntEscapeEscprsMoves.color = Color.red;
				break;
			case eGameMode.time:	
				_fntTime.color = Color.red;
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Time mode counts the clock down; every other mode runs the low-moves blink in
	/// playMovesEffect.
	/// </summary>
	private void updateGameplay()
	{
		switch(_eGameMode)
		{
		case eGameMode.time:
			updateTime();
			break;

		default:
			playMovesEffect();
			break;
		}
	}

	/// <summary>
	/// Pending 7 with divisor 2 drains over frames as +1 (7%2), +3 (6/2), +1, +1, +1, so large
	/// gains roll up quickly and then finish one point at a time.
	/// </summary>
	private void updateScore()
	{
		if(_iScoreInc > 0)
		{
			if(_iScoreInc % _iScoreDivisor == 0)
			{
				incScoreLocal(_iScoreInc / _iScoreDivisor);
				_iScoreInc -= _iScoreInc / _iScoreDivisor;
			}
			else
			{
				incScoreLocal(_iScoreInc % _iScoreDivisor);
				_iScoreInc -= _iScoreInc % _iScoreDivisor;
			}
		}

		updateStarbar ();

		// The label is rewritten every frame, even when nothing is pending.
		_fntScore.text = prepareScore(_iScore);
	}

	private void updateStarbar() {

		if (!isInited) return;

		// Sprite "0" marks an earned star and "1" an unearned one. The thresholds are inclusive,
		// as in the end checks.
		if (_iScore >= _configLevel._iScoreMaximum) {
			_tk2dStar1.SetSprite ("SPR_levelstars/0");
			_tk2dStar2.SetSprite ("SPR_levelstars/0");
			_tk2dStar3.SetSprite ("SPR_levelstars/0");
		} else if (_iScore >= _configLevel._iScoreMedium) {
			_tk2dStar1.SetSprite ("SPR_levelstars/0");
			_tk2dStar2.SetSprite ("SPR_levelstars/0");
			_tk2dStar3.SetSprite ("SPR_levelstars/1");
		} else if (_iScore >= _configLevel._iScoreMinimum) {
			_tk2dStar1.SetSprite ("SPR_levelstars/0");
			_tk2dStar2.SetSprite ("SPR_levelstars/1");
			_tk2dStar3.SetSprite ("SPR_levelstars/1");
		} else {
			_tk2dStar1.SetSprite ("SPR_levelstars/1");
			_tk2dStar2.SetSprite ("SPR_levelstars/1");
			_tk2dStar3.SetSprite ("SPR_levelstars/1");
		}
		// The progress bar is clipped to score over maximum: 1500 of 3000 shows half the bar.
		_tk2dProgressSprite.ClipRect = new Rect(0f, 0f,((float)_iScore / _configLevel._iScoreMaximum), 1f);
	}

	private void incScoreLocal(int _iValue)
	{
		_iScore += _iValue;
	}

	/// <summary>
	/// Only queues the points. _iScore, which getScore and the end checks read, catches up over the
	/// following frames in updateScore.
	/// </summary>
	public void incScore(int _iValue)
	{
		_iScoreInc += _iValue;
        _animScore.Play();
	}

	/// <summary>
	/// Pads to six digits: 42 becomes "000042", and values of 100000 or more are shown unchanged.
	/// </summary>
	private string prepareScore(int _iScore)
	{
		if(_iScore < 10)
		{
			return "00000" + _iScore;
		}
		else if(_iScore < 100)
		{
			return "0000" + _iScore;
		}
		else if(_iScore < 1000)
		{
			return "000" + _iScore;
		}
		else if(_iScore < 10000)
		{
			return "00" + _iScore;
		}
		else if(_iScore < 100000)
		{
			return "0" + _iScore;
		}
		else
		{
			return string.Empty + _iScore;
		}
	}

	// ====================== AUX ====================== 
	public bool IsEnableControlls()
	{
		return _bIsEnableControls;
	}

	/// <summary>
	/// Because _fTimeToEndLevel stays 0 outside time mode, this also returns true in the other
	/// modes.
	/// </summary>
	public bool IsTimeUp()
	{
		return _fTimeToEndLevel <= 0;
	}

	private bool isActiveBlocks()
	{
		return _scrGame.isAllBlocksDestroyed();
	}

	public void setDownfallProperty()
	{
		_bDownfallObjWasDefined = true;
	}

	private bool getDownfallProperty()
	{
		return _bDownfallObjWasDefined;
	}

	/// <summary>
	/// Time mode has no move count. In downfall mode a spawn is enabled when the moves left are a
	/// multiple of _iStepsPerDownfall, falls remain, moves are not zero and no downfall object is
	/// set: with 20 moves and 4 falls that happens at 15, 10 and 5.
	/// </summary>
	public void updateMoves()
	{
		if(_eGameMode == eGameMode.time)
		{
			return;
		}

		_iMoves --;
		string _sNewText = string.Empty + _iMoves;

		switch(_eGameMode)
		{
		case eGameMode.moves:
			_fntMoves.text = _sNewText;
			break;
		case eGameMode.block:
			_fntBlockMoves.text = _sNewText;
			break;
		case eGameMode.downfall:
			if(_iMoves % _iStepsPerDownfall == 0 && _iDownfalls != 0 && _iMoves != 0 && !getDownfallProperty())
			{
				_scrGame.setEnableDownfall(true);
			}
			else
			{
				_scrGame.setEnableDownfall(false);
			}
			_fntDownfallMoves.text = _sNewText;
			break;
		case eGameMode.escape:
			_fntEscapeEscprsMoves.text = _sNewText;
			break;
		}

        _animMoves.Play();
	}

	/// <summary>
	/// The label holds total minus destroyed; getBlocks and checkBlocks parse it back, so it is the
	/// only remaining-block count.
	/// </summary>
	public void updateBlocksCount(int _iTotalDestoyed)
	{
		_fntBlockBlcks.text = string.Empty + (_iBlocks - _iTotalDestoyed);

		playGoalEffect();
	}

	/// <summary>
	/// The count is lowered only when it would not drop below zero; otherwise it stays, but the
	/// label, goal effect and target animation still run.
	/// </summary>
	public void updateDownfallsCount(int _iValue)
	{
		if(_iDownfalls - _iValue >= 0)
		{
			_iDownfalls -= _iValue;
		}

		_fntDownfallDfs.text = string.Empty + _iDownfalls;
		playGoalEffect();
		_components._goDowngfallTarget.GetComponent<Animation> ().Play ();
	}

	public void updateEscapeCount(int _iValue)
	{
		if(_iEscapers - _iValue >= 0) {
			_iEscapers -= _iValue;
		}

		_fntEscapeEscprs.text = string.Empty + _iEscapers;

		playGoalEffect();
	}

	/// <summary>
	/// The shown seconds are rounded, so 9.6 s left shows 10; while the shown value is between 1
	/// and 10 the label blinks and ticks.
	/// </summary>
	private void updateTime()
	{
		float _fFrameTime = Time.deltaTime;

		if(_fTimeToEndLevel > 0)
		{
			float _fTimeTmp = _fTimeToEndLevel - _fFrameTime;
			if(_fTimeTmp > 0)
			{
				_fTimeToEndLevel -= _fFrameTime;
			}
			else
			{
				_fTimeToEndLevel = 0;
			}
		}

		int _localTime = (int) Mathf.Round(_fTimeToEndLevel);

		_fElapsedTime += Time.deltaTime;
		_fntTime.text = string.Empty + _localTime;


		if (_localTime <= 10 && _localTime > 0) {

			// Each time the timer reaches 1 it drops by 1 and the tick plays, about once a second,
			// but only when PlayerPrefs "music" is 0, which is also what GetInt returns when the
			// key is absent.
			if (pingPongMoves >= 1) {
				pingPongMoves--;
				if (PlayerPrefs.GetInt ("music") == 0)
					_components._goRulesTime.GetComponent<AudioSource> ().Play ();
			}
			
			pingPongMoves = pingPongMoves + Time.deltaTime;
			warningColor = _fntTime.color;
			// Because the timer is cut back below 1 each second, PingPong mostly returns it
			// directly, so the tint ramps from pale to red and then snaps back.
			warningColor = Color.Lerp (new Color32 (255, 251, 197, 255), Color.red, Mathf.PingPong (pingPongMoves, 1));
			_fntTime.color = warningColor;
		}
	}

	// ------------------------------------------ Getters & Setters ------------------------------------------ 
	public int getScore()
	{
		return _iScore;
	}

	/// <summary>
	/// Destroyed blocks equal the total minus the number parsed from the label; if the text does
	/// not parse, the remaining count reads as 0 and the full total is returned.
	/// </summary>
	public int getBlocks()
	{
		int _iBlocksNew = 0;
		int.TryParse(_fntBlockBlcks.text, out _iBlocksNew);

		return _iBlocks - _iBlocksNew;
	}

	public int getTotalBlocks()
	{
		return _configLevel._iBlocksCount;
	}

	public int getDownfalls()
	{
		return _iDownfalls;
	}

	public int getTotalDownfalls()
	{
		return _configLevel._iDownfallCount;
	}

	public int getEscapers()
	{
		return _iEscapers;
	}

	public int getTotalEscapers()
	{
		return _configLevel._iEscaperCount;
	}

	public bool IsModeBlock()
	{
		return _eGameMode == eGameMode.block;
	}

	public bool IsModeMoves()
	{
		return _eGameMode == eGameMode.moves;
	}

	public bool IsModeTime()
	{
		return _eGameMode == eGameMode.time;
	}

	public bool IsModeDownfall()
	{
		return _eGameMode == eGameMode.downfall;
	}

	public bool IsModeEscape()
	{
		return _eGameMode == eGameMode.escape;
	}

	public bool IsPossibleMoves()
	{
		return _iMoves > 0;
	}

	public ConfigManager GetConfigManager()
	{
		return _appController.GetConfigManager();
	}

	// ======================================================== GAMEPLAY ======================================================== 
	private void resetVar()
	{
		SceneGame._eGameState = GameState.init;

		_fTimeToEndLevel = 0;
		_fStarDimensionTmpX = 0;
		_fStarDimensionX = 0;
		_fElapsedTime = 0;

		_iScore = 0;
		_iScoreInc = 0;
		_iScoreDivisor = 2;
		_iMoves = 0;
		_iBlocks = 0;
		_iEscapers = 0;
		_iDownfalls = 0;
		_iEarnedStars = 0;
		_iStepsPerDownfall = 0;

		_bDownfallObjWasDefined = false;

		_bStar1WasPlayed = false;
		_bStar2WasPlayed = false;
		_bStar3WasPlayed = false;
        bGameOverProperties = false;
        blockBoosters = false;

		_components._goBonusDestroySelector.SetActive (false);
		_components._goBonusMoveSelector.SetActive (false);
		_components._goBonusMovePS.SetActive (false);
		_components._goBonusRandomSelector.SetActive (false);

		SetBonuses ();
		SetBonusTexts ();
		stopMovesEffect ();
		movesCounter = 0;
		scoreBeforeHappy = 0;
		_components._goWinGoal.transform.localPosition = new Vector3 (0, 20, 0);
	}

	/// <summary>
	/// The level flags are tested in the order time, downfall, escape, blocks; the first true one
	/// wins, and a level with none becomes moves mode. Each branch activates only its own rules
	/// object.
	/// </summary>
	private void setGameProperty()
	{
		if(_configLevel._bModeTime)
		{
			activeGameObject(_components._goRulesTime, true);
			activeGameObject(_components._goRulesMoves, false);
			activeGameObject(_components._goRulesBlocks, false);
			activeGameObject(_components._goRulesEscape, false);
			activeGameObject(_components._goRulesDownfall, false);

			_eGameMode = eGameMode.time;
			_fTimeToEndLevel = _configLevel._iSeconds;
			_fElapsedTime = 0f;
			_fntTime.text = string.Empty+ (int) _fTimeToEndLevel;
		}
		else if(_configLevel._bModeDownfall)
		{
			activeGameObject(_components._goRulesDownfall, true);
			activeGameObject(_components._goRulesTime, false);
			activeGameObject(_components._goRulesMoves, false);
			activeGameObject(_components._goRulesBlocks, false);
			activeGameObject(_components._goRulesEscape, false);		

			_eGameMode = eGameMode.downfall;
			_iMoves = _configLevel._iMoves;
			_iDownfalls = _configLevel._iDownfallCount;
            // Child 0 of the moves label is its caption; its font is swapped through SwapFontAsset
            // and its text is set from the text config.
            _components._goModeLblDownfallMoves.transform.GetChild(0).GetComponent<TextMeshPro>().font = _appController.SwapFontAsset(_components._goModeLblDownfallMoves.transform.GetChild(0).GetComponent<TextMeshPro>().font);
            _components._goModeLblDownfallMoves.transform.GetChild(0).GetComponent<TextMeshPro>().text = _appController.GetConfigTexts().getString(TextConfig._TEXT_MOVES);
            _fntDownfallMoves.text = string.Empty + _iMoves;
			_fntDownfallDfs.text = string.Empty + _configLevel._iDownfallCount;
			// Integer division: 22 moves and 4 falls give 5, and since 22 % 5 = 2 no downfall is
			// enabled at the start.
			_iStepsPerDownfall = _iMoves / _iDownfalls;

			_animMoves = _components._goModeLblDownfallMoves.GetComponent<Animation>();
			_animGoal = _components._goModeLblDownfallFalls.GetComponent<Animation>();

			// Same multiple-of-steps test as in updateMoves, but without its checks for falls left
			// and a nonzero move count.
			if(_iMoves % _iStepsPerDownfall == 0 && !getDownfallProperty())
			{
				_scrGame.setEnableDownfall(true);
			}
			else
			{
				_scrGame.setEnableDownfall(false);
			}
		}
		else if(_configLevel._bModeEscape)
		{
			activeGameObject(_components._goRulesEscape, true);
			activeGameObject(_components._goRulesTime, false);
			activeGameObject(_components._goRulesMoves, false);
			activeGameObject(_components._goRulesBlocks, false);
			activeGameObject(_components._goRulesDownfall, false);

			_eGameMode = eGameMode.escape;
			_iMoves = _configLevel._iMoves;
			_iEscapers = _configLevel._iEscaperCount;
            _components._goModeLblEscapelMoves.transform.GetChild(0).GetComponent<TextMeshPro>().font = _appController.SwapFontAsset(_components._goModeLblEscapelMoves.transform.GetChild(0).GetComponent<TextMeshPro>().font);
            _components._goModeLblEscapelMoves.transform.GetChild(0).GetComponent<TextMeshPro>().text = _appController.GetConfigTexts().getString(TextConfig._TEXT_MOVES);
            _fntEscapeEscprsMoves.text = string.Empty + _iMoves;
			_fntEscapeEscprs.text = string.Empty + _configLevel._iEscaperCount;

			_animMoves = _components._goModeLblEscapelMoves.GetComponent<Animation>();
			_animGoal = _components._goModeLblEscapeEscp.GetComponent<Animation>();
		}
		else if(_configLevel._bModeBlocks)
		{
			activeGameObject(_components._goRulesBlocks, true);
			activeGameObject(_components._goRulesTime, false);
			activeGameObject(_components._goRulesMoves, false);
			activeGameObject(_components._goRulesEscape, false);
			activeGameObject(_components._goRulesDownfall, false);

			_eGameMode = eGameMode.block;
			_iMoves = _configLevel._iMoves;
			_iBlocks = _configLevel._iBlocksCount;
            _components._goModeLblBlocksMoves.transform.GetChild(0).GetComponent<TextMeshPro>().font = _appController.SwapFontAsset(_components._goModeLblBlocksMoves.transform.GetChild(0).GetComponent<TextMeshPro>().font);
            _components._goModeLblBlocksMoves.transform.GetChild(0).GetComponent<TextMeshPro>().text = _appController.GetConfigTexts().getString(TextConfig._TEXT_MOVES);
            _fntBlockMoves.text = string.Empty + _iMoves;
			_fntBlockBlcks.text = string.Empty + _configLevel._iBlocksCount;
			_animMoves = _components._goModeLblBlocksMoves.GetComponent<Animation>();
			_animGoal = _components._goModeLblBlocksBlocks.GetComponent<Animation>();
		}
		else 
		{
			activeGameObject(_components._goRulesMoves, true);
			activeGameObject(_components._goRulesTime, false);
			activeGameObject(_components._goRulesBlocks, false);
			activeGameObject(_components._goRulesEscape, false);
			activeGameObject(_components._goRulesDownfall, false);

			_eGameMode = eGameMode.moves;
            _iMoves = _configLevel._iMoves;
            _components._goModeLblMoves.transform.GetChild(0).GetComponent<TextMeshPro>().font = _appController.SwapFontAsset(_components._goModeLblMoves.transform.GetChild(0).GetComponent<TextMeshPro>().font);
            _components._goModeLblMoves.transform.GetChild(0).GetComponent<TextMeshPro>().text = _appController.GetConfigTexts().getString(TextConfig._TEXT_MOVES);
            _fntMoves.text = string.Empty + _iMoves;
			_animMoves = _components._goModeLblMoves.GetComponent<Animation>();
		}
	}

	private void activeGameObject(GameObject _go, bool _bIsActive)
	{
		_go.SetActive(_bIsActive);
	}

	public int getRemainingMoves()
	{
		return _iMoves;
	}

    public bool isEnableControlls()
    {
        return _bIsEnableControls;
    }

	/// <summary>
	/// Acts only at 5 moves or fewer. Here the timer is never cut back, so PingPong swings the
	/// colour from pale to red and back once a second; time mode never reaches this method, because
	/// updateGameplay sends it to updateTime.
	/// </summary>
	public void playMovesEffect(){
		if (_iMoves <= 5) {
			switch (_eGameMode) { 
			case eGameMode.moves:
				_fntMoves.text = string.Empty + _iMoves;
				warningColor = _fntMoves.color;
				warningColor = Color.Lerp (new Color32 (255, 251, 197, 255), Color.red, Mathf.PingPong (pingPongMoves, 1));
				_fntMoves.color = warningColor;
				break;
			case eGameMode.block:
				_fntBlockMoves.text = string.Empty + _iMoves;
				warningColor = _fntBlockMoves.color;
				warningColor = Color.Lerp (new Color32 (255, 251, 197, 255), Color.red, Mathf.PingPong (pingPongMoves, 1));
				_fntBlockMoves.color = warningColor;
				break;
			case eGameMode.downfall:
				_fntDownfallMoves.text = string.Empty + _iMoves;
				warningColor = _fntDownfallMoves.color;
				warningColor = Color.Lerp (new Color32 (255, 251, 197, 255), Color.red, Mathf.PingPong (pingPongMoves, 1));
				_fntDownfallMoves.color = warningColor;
				break;
			case eGameMode.escape:
				_fntEscapeEscprsMoves.text = string.Empty + _iMoves;
				warningColor = _fntEscapeEscprsMoves.color;
				warningColor = Color.Lerp (new Color32 (255, 251, 197, 255), Color.red, Mathf.PingPong (pingPongMoves, 1));
				_fntEscapeEscprsMoves.color = warningColor;
				break;
			}
			pingPongMoves = pingPongMoves + Time.deltaTime;
		}
	}

	/// <summary>
	/// Restores the pale default colour on the active mode's counter and restarts the blink timer.
	/// </summary>
	private void stopMovesEffect(){
		pingPongMoves = 0;
		switch (_eGameMode) { 
		case eGameMode.moves:
			_fntMoves.color = new Color32 (255, 251, 197, 255);
			break;
		case eGameMode.block:
			_fntBlockMoves.color = new Color32 (255, 251, 197, 255);
			break;
		case eGameMode.downfall:
			_fntDownfallMoves.color = new Color32 (255, 251, 197, 255);
			break;
		case eGameMode.escape:
			_fntEscapeEscprsMoves.color = new Color32 (255, 251, 197, 255);
			break;
		case eGameMode.time:
			_fntTime.color = new Color32 (255, 251, 197, 255);
			break;
		}
	}

	public void playGoalEffect()
	{
		_animGoal.Play();
	}

	private void save()
	{
		
	}

	private void load()
	{
		
	}

	/// <summary>
	/// Routes to the active mode's end check; in undef mode nothing is checked.
	/// </summary>
	public void CheckGameOver(){
		switch(_eGameMode)
		{
		case eGameMode.time:
			chcekTime();
			break;
		case eGameMode.moves:
			checkMoves();
			break;
		case eGameMode.block:
			checkBlocks();
			break;
		case eGameMode.downfall:
			checkDownFall();
			break;
		case eGameMode.escape:
			checkEscape();
			break;
		}
	}

	/// <summary>
	/// Acts only once the clock has run out. The stars follow the inclusive thresholds, and if a
	/// happy-moment bomb is still on the board the state becomes happy instead of win.
	/// </summary>
	private void chcekTime(){
		if(IsTimeUp())
		{

			if(_iScore >= _configLevel._iScoreMaximum) {

				if (_scrGame.happyMomentBombExists ())
					setFinalPropery (3, GameState.happy); 
				else
					setFinalPropery (3, GameState.win);

				} else if(_iScore >= _configLevel._iScoreMedium) {

				if (_scrGame.happyMomentBombExists ())
					setFinalPropery (2, GameState.happy); 
				else
					setFinalPropery (2, GameState.win);

			} else if(_iScore >= _configLevel._iScoreMinimum) {
				
				if (_scrGame.happyMomentBombExists ())
					setFinalPropery (1, GameState.happy); 
				else
					setFinalPropery (1, GameState.win);
				
			} else {
				setFinalPropery (0, GameState.lose);
			}
		}
	}

	/// <summary>
	/// Once moves reach 0 or fewer, this uses the same threshold and bomb rules as the time check.
	/// </summary>
	private void checkMoves(){
		if (_iMoves <= 0) {
			if (_iScore >= _configLevel._iScoreMaximum) {

				if (_scrGame.happyMomentBombExists ())
					setFinalPropery (3, GameState.happy); 
				else
					setFinalPropery (3, GameState.win);
				
			} else if (_iScore >= _configLevel._iScoreMedium) {

				if (_scrGame.happyMomentBombExists ())
					setFinalPropery (2, GameState.happy); 
				else
					setFinalPropery (2, GameState.win);
				
			} else if (_iScore >= _configLevel._iScoreMinimum) {

				if (_scrGame.happyMomentBombExists ())
					setFinalPropery (1, GameState.happy); 
				else
					setFinalPropery (1, GameState.win);
				
			} else {
				setFinalPropery (0, GameState.lose);
			}
		}
	}

	/// <summary>
	/// The remaining count comes from the label text. The round is lost only when moves are exactly
	/// 0 and the state is not already happy.
	/// </summary>
	private void checkBlocks(){
		int _remainingBlocks;
		int.TryParse(_fntBlockBlcks.text,out _remainingBlocks);
		if (_remainingBlocks == 0) {
			checkEarnedScore();
		} else if (_remainingBlocks > 0 && _iMoves == 0 && _eGameState != GameState.happy) {
			setFinalPropery (0, GameState.lose);
		}
	}

	/// <summary>
	/// Collecting every fall ends the round through checkEarnedScore whatever moves remain; falls
	/// left at 0 or fewer moves lose.
	/// </summary>
	private void checkDownFall(){
		// check if goal is completed
		if (_iDownfalls == 0) {
			// earn score here
			checkEarnedScore();
		} else if (_iDownfalls > 0 && _iMoves <= 0) {
			setFinalPropery (0, GameState.lose);
		}
	}

	/// <summary>
	/// Unlike downfall, losing here needs the move count to be exactly 0.
	/// </summary>
	private void checkEscape(){
		if (_iEscapers == 0) {
			checkEarnedScore();
		} else if (_iEscapers > 0 && _iMoves == 0) {
			setFinalPropery (0, GameState.lose);
		}
	}

	/// <summary>
	/// Forces a loss with no stars, regardless of mode or score.
	/// </summary>
	public void setGameOver(){
		setFinalPropery (0, GameState.lose);
	}

	/// <summary>
	/// Any stars still unearned while moves remain give the happy state, which spends the rest
	/// through playHappyMoment. Comparisons are inclusive, so a score equal to a threshold earns
	/// that star.
	/// </summary>
	private void checkEarnedScore(){
		if (_iScore >= _configLevel._iScoreMaximum) {
			if (_iMoves > 0)
				setFinalPropery (3, GameState.happy); 
			else if (_scrGame.happyMomentBombExists ())
				setFinalPropery (3, GameState.happy); 
			else
				setFinalPropery (3, GameState.win);
		} else if (_iScore >= _configLevel._iScoreMedium) {
			if (_iMoves > 0)
				setFinalPropery (2, GameState.happy); 
			else if (_scrGame.happyMomentBombExists ())
				setFinalPropery (3, GameState.happy); 
			else
				setFinalPropery (3, GameState.win);
		} else if (_iScore >= _configLevel._iScoreMinimum) {
			if (_iMoves > 0)
				setFinalPropery (1, GameState.happy); 
			else if (_scrGame.happyMomentBombExists ())
				setFinalPropery (3, GameState.happy); 
			else
				setFinalPropery (3, GameState.win);
		} else{
			setFinalPropery (0, GameState.lose);
		}
	}

	/// <summary>
	/// May be called on several frames. movesCounter is captured only on the first call. In happy,
	/// the score is saved and the moves left go to playHappyMoment; win and lose request the
	/// game-over scene once.
	/// </summary>
	private void setFinalPropery(int _iStars, GameState _eState){
		_iEarnedStars = _iStars;
		SceneGame._eGameState = _eState;
		blockBoosters = true;
		if (movesCounter == 0)
			movesCounter = _configLevel._iMoves - _iMoves;
		if (_eState == GameState.happy) {
			scoreBeforeHappy = getScore ();
			_scrGame.playHappyMoment (_iMoves);
			// An x scale above 0 is taken to mean the pause button is still visible; it is
			// initialised and hidden only then.
			if (_components._goPauseBtn.transform.localScale.x > 0) {
				ButtonFuncion _scrBtnPause = _components._goPauseBtn.GetComponent<ButtonFuncion> ();
				_scrBtnPause.Init ();
				_scrBtnPause.Hide ();
			}
		} else if (_eState == GameState.win) {
			if (!bGameOverProperties) {
				// Inclusive comparisons, as in the win tests: a score equal to a threshold earns
				// that star, so every win requests the game-over scene.
				if (_configLevel._iScoreMaximum <= _iScore) {
					_appController.GetSceneController ().SetSceneGameOver (_eGameMode, true, _iScore, 3, movesCounter, scoreBeforeHappy);
				} else if (_configLevel._iScoreMedium <= _iScore) {
					_appController.GetSceneController ().SetSceneGameOver (_eGameMode, true, _iScore, 2, movesCounter, scoreBeforeHappy);
				} else if (_configLevel._iScoreMinimum <= _iScore) {
					_appController.GetSceneController ().SetSceneGameOver (_eGameMode, true, _iScore, 1, movesCounter, scoreBeforeHappy);
				}
				bGameOverProperties = true;
			}
		} else if (_eState == GameState.lose) {
			if (!bGameOverProperties) {
				_appController.GetSceneController ().SetSceneGameOver (_eGameMode, false, _iScore, 0,movesCounter,scoreBeforeHappy);
				bGameOverProperties = true;
			}
		}
	}

	public void ShakeCamera()
	{
		_appController.ShakeCamera();
	}

	public ConfigManager getConfigManager()
	{
		return _configManager;
	}

	/// <summary>
	/// Computed from the current score each time; it does not read the stars stored by
	/// setFinalPropery.
	/// </summary>
	public int getEarnedStar()
	{
		if(_iScore >= _configLevel._iScoreMaximum) {
			return 3;
		} else if(_iScore >= _configLevel._iScoreMedium) {
			return 2;
		} else if(_iScore >= _configLevel._iScoreMinimum) {
			return 1;
		} 
		return 0;
	}


	/// <summary>
	/// StopAllCoroutines cancels a pending HideGoalAfterTime, so an early call hides the goal only
	/// once, but it also cancels any other waits on this component, such as WaitShowGame.
	/// </summary>
	public void HideGoal(){
		StopAllCoroutines ();
		_goalsController.Hide ();
		_components._goPauseBtn.GetComponent<Animation>().Play("btnShowMoveUp 1");
		StartCoroutine (WaitforShow (0.2f));
	}

	public void ShowAfterPause(float _fDelay)
	{
		StartCoroutine (WaitforShow (_fDelay));
	}

	/// <summary>
	/// After the delay, the state turns to play unless a pause was set meanwhile; the board is
	/// shown in either case.
	/// </summary>
	IEnumerator WaitforShow(float _fDelay)
	{
		yield return new WaitForSeconds (_fDelay);
		if (_eGameState != GameState.pause) {
			_eGameState = GameState.play;
		}
		_scrGame.show ();
	}

	/// <summary>
	/// Refuses while jewels move, while more jewels wait to respawn than are blocked, or while
	/// explosions run; otherwise it pauses, hides the play area and opens the rules.
	/// </summary>
	public void showRules() {
		if (_scrGame._iTotalMovingJewels != 0){
			return;
		}
		if (_scrGame._iTotalJewelWaitingToRespawn-_scrGame._iTotalJewelBlocked != 0){
			return;
		}
		if (_scrGame._iTotalRunningExplosion != 0){
			return;
		}
		GamePause ();
		hideGamePlay ();
		_rulesController.Show (_configManager, _scrGame.getLevelProp ());
	}

	/// <summary>
	/// Undoes showRules in reverse: play state, play area animations back in, rules window closed.
	/// </summary>
	public void hideRules(){
		GameContinue ();
		showGamePlay ();
		_rulesController.Hide ();
	}

	public void showGamePlay(){
		_scrGame.PlayShowAnim ();
		_animTop.Play ("sceneGameTopShow");
		_components._goPauseBtn.GetComponent<Animation> ().Play ("btnShowMoveUp 1");
	}

	public void hideGamePlay(){
		_animTop.Play ("sceneGameTopHide");
		_scrGame.PlayHideAnim ();
		_components._goPauseBtn.GetComponent<Animation> ().Play ("btnHideMoveDown 1");
	}

	public AppController getMainController()
	{
		return _appController;
	}
	
	public void GamePause(){
		SceneGame._eGameState = GameState.pause;
		_scrGame.pauseGame ();
	}

	public void GameContinue(){
		SceneGame._eGameState = GameState.play;
		_scrGame.playGame ();
	}

	public bool ShowInProgress()
	{
		return _scrUnvGameArea.IsPlaying();
	}

	/// <summary>
	/// isInited is cleared before the board is freed, so updateStarbar stops reading _configLevel.
	/// </summary>
	public override void FreeMemory()
	{
		isInited = false;
		_scrGame.free();
		base.FreeMemory();
	}

	public static GameState getGameState()
	{
		return SceneGame._eGameState;
	}

	/// <summary>
	/// The play area is hidden first, then the base class's element and scene hiding runs.
	/// </summary>
	public override void Hide ()
	{
		HideGame ();
		HideAllElements ();
		base.Hide ();
	}
	/// <summary>
	/// Shows the stored booster counts; a missing PlayerPrefs key reads as 0.
	/// </summary>
	public void SetBonusTexts(){
		_fntBonusDestroy.text = PlayerPrefs.GetInt ("bonusDestroy").ToString ();
		_fntBonusMove.text = PlayerPrefs.GetInt ("bonusMove").ToString ();
		_fntBonusRandom.text = PlayerPrefs.GetInt ("bonusRandom").ToString ();
	}
	public void SetBonuses(){
		_iBonusMove = PlayerPrefs.GetInt ("bonusMove");
		_iBonusDestroy = PlayerPrefs.GetInt ("bonusDestroy");
		_iBonusRandom = PlayerPrefs.GetInt ("bonusRandom");
	}
	/// <summary>
	/// The three booster handlers do nothing once setFinalPropery has locked the boosters for the
	/// round.
	/// </summary>
	public void BtnBonusMove(){
		if(!blockBoosters)
			_scrGame.GetBonusMove ();
	}
	public void BtnBonusDestroy(){
		if(!blockBoosters)
			_scrGame.SetBonusActive (true);
	}
	public void BtnBonusRandom(){
		if(!blockBoosters)
			_scrGame.GetBonusRandom ();
	}
}
