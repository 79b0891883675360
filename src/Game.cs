/*
 * Runs one match-three board as a Unity component. It builds the grid from the level arrays, turns
 * a mouse or touch swipe into a swap of two jewels, and classifies the matches at both cells. The
 * jewels to remove go into the shared queue _alJewelToDestroy, and bombs, cages, ropes and the
 * escape, downfall and block modes are resolved from there. Update gates everything on
 * updateApplication. In play state it runs updateGameplay, a pipeline that does one step per
 * frame: drain the queue, check cascades, resolve the pending swap, then per-mode bookkeeping.
 * Input and game-over checks follow only on frames where that pipeline reports a settled board.
 * Counters raised and lowered through the public Add/Remove methods, plus flags held by
 * coroutines, keep the pipeline waiting. startGame must run before show, which unpauses play;
 * restart rebuilds the same level in place, and free tears it down.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Every board array is indexed [column, row]. The loops treat _confGame._iStartValue as the first
/// index and as the "nothing found" count, and _iDefIntVal as the step to a neighbouring cell.
/// </summary>
public class Game : MonoBehaviour
{
	/// <summary>
	/// Played by swipeJewel once a swap toward a valid neighbour starts.
	/// </summary>
	[SerializeField]
	public AudioClip _acSwap;

	/// <summary>
	/// Played when a swap produced no match and destroyGroupedGameObject swaps the pair back.
	/// </summary>
	[SerializeField]
	public AudioClip _acSwapBack;

	/// <summary>
	/// Swipe direction. Left and right change the column; down pairs the jewel with row + 1 and up
	/// with row - 1. Both input handlers send a drag toward larger screen y as down.
	/// </summary>
	private enum Direction
	{
		left,
		right,
		up,
		down
	}

	private enum GameState
	{
		_eInit,
		_ePlay,
		_ePause,
		_eHappyMoment,
		_eLevelWin,
		_eLevelLose
	}

	/// <summary>
	/// Written into _ePlayState along the swap path: _eSwap when a swipe starts, _eGroup while
	/// matches are classified, _eSwapback when nothing matched.
	/// </summary>
	private enum GameplayState
	{
		_eWait,
		_eSwap,
		_eSwapback,
		_eDestroy,
		_eGroup,
		_eGroupCombo
	}

	/// <summary>
	/// The input handlers move between free and selected. A press on an enabled jewel selects it,
	/// and releasing the mouse button returns to free.
	/// </summary>
	private enum InputState
	{
		free,
		selected,
		swapped
	}

	/// <summary>
	/// Jewel bonus codes, the numbers setJewelBonus and LevelConfig use. The box levels must stay
	/// consecutive: Jewel.DestroyBox steps a box down by subtracting one.
	/// </summary>
	public enum BonusModifier
	{
		normal = 0,
		cross_bomb_bonus = 1,
		horizontal_bomb_bonus = 2,
		spectrum_cross_bomb_bonus = 3,
		downfall_bonus = 4,
		fairy_bonus = 5,
		vertical_bomb_bonus = 7,
		cage_bonus = 10,
		cage_two_level_bonus = 11,
		cage_three_level_bonus = 12
	}

	/// <summary>
	/// Rope levels on a jewel; each hit takes one off.
	/// </summary>
	public enum ExtrasModifier
	{
		normal = 0,
		one_extra_cage_level = 1,
		two_extras_cage_level = 2,
		three_extras_cage_level = 3
	}

	/// <summary>
	/// The board art has seven jewel colours; below that the happy moment may add one more.
	/// </summary>
	public enum ColorsModifier
	{
		upper_limit_colors = 7
	}

	/// <summary>
	/// Points for creating a bomb (Jewel.setBombByBonus), times the jewel's multiplier.
	/// </summary>
	public enum BonusPoints
	{
		v_h_bombs = 100,
		cross_bomb = 150,
		spectrum_bomb = 500
	}

	/// <summary>
	/// Prefabs and parent containers that every board object is instantiated from and placed under.
	/// </summary>
	public GameObjects _gameObjects;

	public ScoreSystem _scoreSystem;

	/// <summary>
	/// Set true by updateApplication on each frame it passes, and false by free; Update runs the
	/// state switch only while it is true.
	/// </summary>
	public bool _bEnable;

	/// <summary>
	/// Starts true, so nothing runs after startGame until show calls playGame.
	/// </summary>
	private bool _bPauseGame = true;

	/// <summary>
	/// Set at the end of startGame; until then updateApplication returns false and Update does
	/// nothing.
	/// </summary>
	private bool _bIsInited;

	/// <summary>
	/// Chooses between the touch path and the mouse path in updateControls. initControls sets it
	/// false on the listed Windows, macOS and Linux platforms and true elsewhere; while it keeps
	/// its default false, the mouse path is used.
	/// </summary>
	private bool _bControlsTouch;

	/// <summary>
	/// Requests a full-board cascade scan. updateGameplay runs checkForCombo only once no refill is
	/// pending, and eliminateDuplicates leaves it set only while that scan queued something, so
	/// cascades repeat until a scan finds nothing.
	/// </summary>
	public bool _bCheckForCombo;

	/// <summary>
	/// Set by comboBomb and by eliminateDuplicates when jewels were queued; cleared on each new
	/// press and whenever a pass finds no swap to resolve.
	/// </summary>
	public bool _bGlobalProtection;

	/// <summary>
	/// Stored by setEnableDownfall and read back through isEnableAddDownfall.
	/// </summary>
	private bool _bEnableDownfall;

	private bool _bEnableDownfallWasAdded;

	/// <summary>
	/// Set together with _bEnableRiseAdd after every counted move in escape mode. updateGameplay
	/// consumes this one first: it moves escapers up, asks for a combo check and returns.
	/// </summary>
	private bool _bEnableRise;

	/// <summary>
	/// Consumed on a later settled pass than _bEnableRise, where checkAddEscaper places one new
	/// fairy at a random generator.
	/// </summary>
	private bool _bEnableRiseAdd;

	public bool _bReshuffleIsEnd;

	/// <summary>
	/// Extra-move booster armed. The next resolved swap skips updateMoves, and a swap that matches
	/// nothing is not reversed; either way the booster is spent.
	/// </summary>
	private bool _bBonusMove;

	/// <summary>
	/// True for the 1.7 seconds RandomAnim waits. updateGameplay returns false meanwhile, so the
	/// six jewels queued by GetBonusRandom are destroyed only after the scarabs have flown.
	/// </summary>
	private bool _bBonusRandom;

	/// <summary>
	/// Destroy booster armed. The next press that lands on a jewel, with less than 5 pixels of
	/// movement, destroys it instead of starting a swap.
	/// </summary>
	private bool _bActiveBonus;

	/// <summary>
	/// True from GetBonusDestroy until the DestroyAnim coroutine ends. It holds updateGameplay, and
	/// it makes destroyOnlyOne skip scoring for a plain jewel, because GetBonusDestroy has already
	/// scored that one.
	/// </summary>
	private bool destroyAnim;

	private int _iTotalEnabledGamePosition;

	/// <summary>
	/// Raised and lowered through AddMovingJewel and RemoveMovingJewel. Any nonzero value stops
	/// updateGameplay and, outside time mode, input.
	/// </summary>
	public int _iTotalMovingJewels;

	/// <summary>
	/// Raised and lowered through AddRunningExplosion and RemoveRunningExplosion; read by
	/// IsRuningExplosion.
	/// </summary>
	public int _iTotalRunningExplosion;

	/// <summary>
	/// Raised and lowered through the respawn Add/Remove methods. IsWaitingSomeJewel subtracts
	/// _iTotalJewelBlocked from it, so cells that can never refill don't count as waiting.
	/// </summary>
	public int _iTotalJewelWaitingToRespawn;

	/// <summary>
	/// Recomputed from zero on every IsWaitingSomeJewel call.
	/// </summary>
	public int _iTotalJewelBlocked;

	/// <summary>
	/// Incremented once for each jewel createJewel or restartJewel activates.
	/// </summary>
	public int _iTotalActiveJewels;

	public int _iTotalJewelSideCheck;

	/// <summary>
	/// Incremented by incAllBlockDestroy, which sends the new value to the scene.
	/// isAllBlocksDestroyed is true only while it is zero.
	/// </summary>
	public int _iTotalActiveBlocks;

	private int _iTotalGetDownfall;

	private int _iTotalGetEscaper;

	/// <summary>
	/// Booster stock, loaded from the PlayerPrefs keys bonusMove, bonusDestroy and bonusRandom;
	/// each use decrements it and writes it back at once.
	/// </summary>
	private int _iBonusMove;

	private int _iBonusDestroy;

	private int _iBonusRandom;

	/// <summary>
	/// Cell types copied from the level's _iGameWorld. -1 marks a hole with no jewel, and
	/// isPossibleGamePosition accepts anything &gt;= 0. Type 4 is the one createActiveGameWorld
	/// turns into an escape generator; other types above _iStartValue get a Block.
	/// </summary>
	private int[,] _iWorld;

	private int _iActualLevel = 5;

	/// <summary>
	/// Holds one of the _STATE_ constants and drives the switch in Update; it is -1 until init sets
	/// _STATE_INIT.
	/// </summary>
	public int _iActualGameState = -1;

	private int _iActualGameMode = -1;

	/// <summary>
	/// Chain multiplier handed to the jewels of each matched group. It is reset to 1 when a swap is
	/// resolved and by setDefaultInt, and grows by one per group in cascades.
	/// </summary>
	public int _iGlobalMultiplicator = 1;

	/// <summary>
	/// Screen-space threshold, in pixels, that a drag must pass on one axis before it counts as a
	/// swipe.
	/// </summary>
	public int _iDistance = 17;

	/// <summary>
	/// Values stored in _iActualGameState. Update acts only on _STATE_PLAY and _STATE_HAPPY.
	/// </summary>
	public const int _STATE_INIT = 0;

	public const int _STATE_PLAY = 1;

	public const int _STATE_PAUSE = 2;

	public const int _STATE_HAPPY = 3;

	public const int _STATE_WIN = 4;

	/// <summary>
	/// Hint countdown in seconds. updateAutohint subtracts deltaTime while it is positive. Once it
	/// runs out the hint plays once and the field is parked at -100, until resetAutohint reloads
	/// _fHintDelay. The first level load adds 2 seconds.
	/// </summary>
	public float _fTimeToShowHint;

	public float _fTimeToLevelEnd;

	private string _sLevelPath;

	private Game.InputState _eInputState;

	private Game.Direction _eInputDirection;

	private Game.GameState _eGameState;

	private Game.GameplayState _ePlayState;

	private Vector2 _v2InputTouchFp;

	private Vector2 _v2InputTouchLp;

	/// <summary>
	/// Mouse position at the press; both swipe deltas are measured from it, not from the previous
	/// frame.
	/// </summary>
	private Vector3 _v3InputMouse;

	private Vector3 _v3Position;

	private Vector3 _v3Scale;

	public tk2dSpriteCollectionData _tk2dSpriteCollection;

	private GameObject _goGameWorldStatic;

	private GameObject _goGameWorldStatic2;

	private GameObject _goGameWorldStaticShadow;

	private GameObject[,] _goWorld;

	/// <summary>
	/// Jewel GameObjects, kept in step with _scrGameObj. ChangeSwapMatrix and changeReshuffleMatrix
	/// move both arrays together.
	/// </summary>
	private GameObject[,] _goGameObjs;

	/// <summary>
	/// One explosion object per non-hole cell. It is created once, stays at its cell, and plays
	/// whatever effect the jewel currently there needs.
	/// </summary>
	private GameObject[,] _goGameObjsExpl;

	private GameObject[,] _goGameObjsBlock;

	private GameObject[,] _goTileObjs;

	private AudioSource _audioSource;

	private Animation _animation;

	private Jewel _scrTmpSelected;

	private Jewel _scrTmpSwapped;

	/// <summary>
	/// Jewel component per cell: the board model that matching, bombs, hints and refill checks
	/// read. Entries are null at holes. Each jewel's _iX/_iY is rewritten whenever it moves to
	/// another cell.
	/// </summary>
	private Jewel[,] _scrGameObj;

	/// <summary>
	/// Block under a cell, used in block mode; null where the level has none.
	/// </summary>
	private Block[,] _scrGameTile;

	private JewelExplosion[,] _scrGameObjExplosion;

	/// <summary>
	/// Two particle systems from createSwapEffect, moved onto the two swapped cells each time a
	/// swap plays.
	/// </summary>
	private ParticleSystem[] _swapEffect;

	private ConfigManager _confManager;

	private GameConfig _confGame;

	public LevelConfig _confLevel;

	private SceneGame _scrSceneGame;

	private HintController _scrHintController;

	private ReshuffleController _scrReshuffleController;

	private FireballController _scrFireballController;

	private MessageController _scrMessageController;

	/// <summary>
	/// Scratch list for colour picks. createJewel and restartJewel clear it before each
	/// testGroupObject call; StartJewelTest does not clear it before its first test.
	/// </summary>
	private ArrayList _alJewelTestGroup = new ArrayList();

	/// <summary>
	/// Scratch arm lists, shared by testGroupObject and finalGroupObject. Each call clears both
	/// first, so their contents hold only until the next call.
	/// </summary>
	private ArrayList _alJewelVertical = new ArrayList();

	private ArrayList _alJewelHorizontal = new ArrayList();

	private ArrayList _alJewelHintArray = new ArrayList();

	/// <summary>
	/// The central removal queue. Matches, bombs, cages, boosters and the happy moment add to it;
	/// updateGameplay drains it through destroyJewels on the next pass it reaches.
	/// </summary>
	private ArrayList _alJewelToDestroy = new ArrayList();

	private ArrayList _alJewelToProtect = new ArrayList();

	/// <summary>
	/// GameObjects of escape generators and downfall arrows, kept so free can destroy them.
	/// </summary>
	private ArrayList _alJewelEscapeGenerator = new ArrayList();

	/// <summary>
	/// EscapeGenerator components, one per generator, used by checkAddEscaper to choose a spawn
	/// cell.
	/// </summary>
	private ArrayList _alJewelEscapeGeneratorscript = new ArrayList();

	private ArrayList _alJewelEscaperTested = new ArrayList();

	/// <summary>
	/// Bombs collected by happyMomemtOverBomb or addJewelToHappyMoment. updateHappyMoment moves
	/// them into the removal queue one per settled pass.
	/// </summary>
	private ArrayList _alJewelHappyMoment = new ArrayList();

	/// <summary>
	/// Jewels already used by a cross bomb formed in the current checkForCombo scan, so the same
	/// shape doesn't form a second bomb.
	/// </summary>
	private ArrayList _alBombTest = new ArrayList();

	/// <summary>
	/// Makes a reshuffle wait for a second consecutive check that finds no hint. A check with no
	/// hint, on a board that is still moving, sets it false; the next check, if idle, then finds it
	/// true again only if that check also saw no hint.
	/// </summary>
	private bool reshuffleReady = true;

	private bool spineExpl;

	private ArrayList spineBomb = new ArrayList();

	/// <summary>
	/// Number of ClassicBombExplosion coroutines still running; classicBombAnim stays true until it
	/// is back at zero.
	/// </summary>
	private int classicBombExplosion;

	/// <summary>
	/// While true, updateGameplay and updateHappyMoment stop early, so jewels queued by a
	/// cross-bomb blast are destroyed only after every pending blast has finished.
	/// </summary>
	private bool classicBombAnim;

	/// <summary>
	/// Looked up once, from the main camera's parent, on the first spectrum blast.
	/// </summary>
	private CameraController camController;

	public bool _bEnableEndLevel
	{
		get;
		set;
	}

	/// <summary>
	/// Play-state controls and the game-over check run only on frames where updateGameplay returns
	/// true, so a swipe can't start while the queue is non-empty or jewels are falling. INIT and
	/// WIN frames do nothing.
	/// </summary>
	private void Update()
	{
		if (!this.updateApplication())
		{
			return;
		}
		if (this._bEnable)
		{
			switch (this._iActualGameState)
			{
			case Game._STATE_INIT:
			{
				break;
			}
			// updateGameplay comes first; input is read only when it reports the board settled.
			case Game._STATE_PLAY:
			{
				if (!this.updateGameplay())
				{
					break;
				}
				this.updateControls();
				this.isGameOver();
				break;
			}
			case Game._STATE_HAPPY:
			{
				this.updateHappyMoment();
				break;
			}
			case Game._STATE_WIN:
			{
				break;
			}
			}
		}
	}

	/// <summary>
	/// Returns false before startGame has finished, while paused, and while the scene's show
	/// animation runs. On passing, it re-enables reshuffle and sets _bEnable again on every frame.
	/// </summary>
	public bool updateApplication()
	{
		if (!this._bIsInited)
		{
			return false;
		}
		if (this._bPauseGame)
		{
			return false;
		}
		if (this._scrSceneGame.ShowInProgress())
		{
			return false;
		}
		this._scrReshuffleController.enableReshuffle();
		this._bEnable = true;
		return true;
	}

	/// <summary>
	/// Returns false and reads no input in these cases: move mode with no moves left or any jewel
	/// moving, time mode with the time up, or any refill pending. Time mode doesn't wait for moving
	/// jewels.
	/// </summary>
	private bool updateControls()
	{
		if (!this._scrSceneGame.IsEnableControlls())
		{
			return false;
		}
		if (!this._scrSceneGame.IsModeTime() && !this._scrSceneGame.IsPossibleMoves())
		{
			return false;
		}
		if (!this._scrSceneGame.IsModeTime() && this.IsMovingSomeJewel())
		{
			return false;
		}
		if (this._scrSceneGame.IsModeTime() && this._scrSceneGame.IsTimeUp())
		{
			return false;
		}
		if (this.IsWaitingSomeJewel())
		{
			return false;
		}
		if (this._bControlsTouch)
		{
			if (Input.touchCount == 0)
			{
				this.updateTouchControls();
			}
		}
		else
		{
			this.updateMouseControls();
		}
		return true;
	}

	private void updateMouseControls()
	{
		this.inputGameMouse();
	}

	private void updateTouchControls()
	{
		this.inputGameTouch();
	}

	/// <summary>
	/// An ordered pipeline that advances at most one step per frame; every early return pushes the
	/// later steps to a later frame. The order is: wait for fireballs, moving jewels and booster or
	/// bomb animations; drain the queue; run a pending cascade scan; resolve the last swap; then
	/// escape, downfall and reshuffle bookkeeping. Returns true only when all of these are quiet.
	/// </summary>
	private bool updateGameplay()
	{
		if (!this.isPossibleUpdateGamePlay())
		{
			return false;
		}
		if (this._bBonusRandom)
		{
			return false;
		}
		if (this.destroyAnim)
		{
			return false;
		}
		if (this.spineExpl)
		{
			return false;
		}
		if (this.classicBombAnim)
		{
			return false;
		}
		// Destruction takes a whole pass and returns false. The emptied cells then refill, which
		// the combo check below waits for.
		if (this._alJewelToDestroy.Count > 0)
		{
			this.destroyJewels(this._alJewelToDestroy);
			return false;
		}
		// The cascade scan waits for the refill, so matches are tested against a full board rather
		// than a half-fallen one.
		if (this._bCheckForCombo && this.isJewelRespawnDone())
		{
			this.checkForCombo();
			return false;
		}
		// When no swap is pending, or the swap has been handled, protection drops. The hint and
		// reshuffle timer advances only once no refill is pending; during a refill the hint is
		// reset each frame, so its delay restarts after the board settles.
		if (!this.destroyGroupedGameObject(this._scrTmpSelected, this._scrTmpSwapped))
		{
			this._bGlobalProtection = false;
			if (this.isJewelRespawnDone())
			{
				this.updateAutohint();
			}
			else
			{
				this.resetAutohint();
			}
		}
		// In escape mode the end-of-move steps run only on a fully quiet board outside the happy
		// moment: no movement, empty queue, no cascade scan, no refill, no reshuffle.
		if (this._scrSceneGame.IsModeEscape() && !this.isEnableHappyMoment())
		{
			if (this.IsMovingSomeJewel())
			{
				return false;
			}
			if (this._alJewelToDestroy.Count > 0)
			{
				return false;
			}
			// A bomb pair's blast (coroutine) or fireballs started by this move are not queued yet:
			// wait for them, or the last move is judged before it catches anything.
			if (this.classicBombAnim || this._scrFireballController.isFireballsInProgress())
			{
				return false;
			}
			if (this._bCheckForCombo)
			{
				return false;
			}
			if (!this.isJewelRespawnDone())
			{
				return false;
			}
			if (this._scrReshuffleController.isProgress())
			{
				return false;
			}
			// The game-over check runs before the rise, so it judges the board as the move left
			// it.
			if (!this.isEnableHappyMoment())
			{
				this._scrSceneGame.CheckGameOver();
			}
			if (!this.isEnableHappyMoment())
			{
				// The rise and the new escaper happen on separate passes. Returning here with
				// _bCheckForCombo set lets matches made by the risen escapers clear and refill
				// before a generator adds one.
				if (this._bEnableRise)
				{
					this.checkRiseEscaper();
					this._bEnableRise = false;
					this._bCheckForCombo = true;
					this.resetAutohint();
					return false;
				}
				// Reached on a later pass, after the rise's cascade has settled.
				if (this._bEnableRiseAdd)
				{
					this.checkAddEscaper();
					this._bEnableRiseAdd = false;
				}
			}
		}
		// checkGetDownfall collects at most one downfall jewel per call and returns true when it
		// does, so this pass stops and the next one looks again.
		if (this._scrSceneGame.IsModeDownfall() && this.checkGetDownfall())
		{
			return false;
		}
		if (this._scrReshuffleController.isProgress())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// The scene must supply the ConfigManager before anything else. init builds the board, and
	/// only afterwards does _bIsInited let updateApplication pass. The board scale comes from the
	/// level and the chest starts hidden.
	/// </summary>
	public void startGame(string _sLevelPath, SceneGame _sceneGame)
	{
		this._sLevelPath = _sLevelPath;
		this._scrSceneGame = _sceneGame;
		this._confManager = this._scrSceneGame.GetConfigManager();
		this._confManager.loadLevelWithPath(_sLevelPath, false);
		this.init();
		this._bIsInited = true;
		this._gameObjects._goGameBoard.transform.localScale = this._confLevel.getScaledVector();
		this._scrReshuffleController._goChest.transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// Rebuilds the current level in place: state back to INIT, lists, flags and counters reset,
	/// and the existing jewel and block objects reused. Play resumes once show sets PLAY.
	/// </summary>
	public void restart()
	{
		this._iActualGameState = Game._STATE_INIT;
		this.reserVar();
		// Boosters are read again: stock won on the result screen since the level was built would
		// otherwise be lost at the next use.
		this._iBonusMove = PlayerPrefs.GetInt("bonusMove", 0);
		this._iBonusDestroy = PlayerPrefs.GetInt("bonusDestroy", 0);
		this._iBonusRandom = PlayerPrefs.GetInt("bonusRandom", 0);
		// Reuses the GameObjects created by createActiveGameWorld, so free must not have run
		// since.
		this.restartActiveGameWorld();
		this._scrReshuffleController._goChest.transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// Unpauses first, so the next Update frame sees both play state and an unpaused game.
	/// </summary>
	public void show()
	{
		this.playGame();
		this._iActualGameState = Game._STATE_PLAY;
	}

	public void PlayShowAnim()
	{
		base.transform.GetComponent<Animation>().Play("gameShow");
	}

	public void PlayHideAnim()
	{
		base.transform.GetComponent<Animation>().Play("gameHide");
	}

	/// <summary>
	/// Shared reset for restart and free. resetAutohint goes first, while the hint list still holds
	/// jewels whose animation it restores; then lists, flags and counters are cleared and sound
	/// stops.
	/// </summary>
	private void reserVar()
	{
		this.resetAutohint();
		this.clearArrays();
		this.setDefaultBool();
		this.setDefaultInt();
		this._audioSource.Stop();
	}

	private void clearArrays()
	{
		this._alJewelHintArray.Clear();
		this._alJewelHorizontal.Clear();
		this._alJewelTestGroup.Clear();
		this._alJewelToProtect.Clear();
		this._alJewelVertical.Clear();
		this._alJewelToDestroy.Clear();
		this._alJewelEscaperTested.Clear();
		this._alJewelHappyMoment.Clear();
	}

	private void setDefaultInt()
	{
		this._iTotalEnabledGamePosition = 0;
		this._iTotalMovingJewels = 0;
		this._iTotalRunningExplosion = 0;
		this._iTotalJewelWaitingToRespawn = 0;
		this._iTotalJewelBlocked = 0;
		this._iTotalActiveJewels = 0;
		this._iTotalJewelSideCheck = 0;
		this._iTotalActiveBlocks = 0;
		this._iTotalGetDownfall = 0;
		this._iTotalGetEscaper = 0;
		this._iTotalActiveJewels = 0;
		this._iTotalJewelSideCheck = 0;
		this._iTotalActiveBlocks = 0;
		this._iTotalGetDownfall = 0;
		this._iTotalGetEscaper = 0;
		this._iGlobalMultiplicator = 1;
		this.classicBombExplosion = 0;
	}

	private void setDefaultBool()
	{
		this._bCheckForCombo = false;
		this._bGlobalProtection = false;
		this._bEnableDownfall = false;
		this._bEnableDownfallWasAdded = false;
		this._bEnableRise = false;
		this._bEnableRiseAdd = false;
		this._bReshuffleIsEnd = false;
		this._bBonusMove = false;
		this._bBonusRandom = false;
		this._bActiveBonus = false;
		this.destroyAnim = false;
		this.classicBombAnim = false;
	}

	/// <summary>
	/// The order follows the dependencies. Config comes first because every array is sized from
	/// _confLevel. The containers and controllers must exist before initLevel draws the static
	/// board and before createActiveGameWorld creates jewels that use them.
	/// </summary>
	private void init()
	{
		base.transform.gameObject.SetActive(true);
		this._animation = base.GetComponent<Animation>();
		this._audioSource = base.GetComponent<AudioSource>();
		this._audioSource.volume = 0.7f;
		this._iActualGameState = Game._STATE_INIT;
		this.initConfig();
		this.initGameObjects();
		this.initSctripts();
		this.initVar();
		this.initLevel();
		this.createSwapEffect();
		this.createActiveGameWorld();
		this._scrReshuffleController._goChest.transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// Ends true on every platform not in the desktop list, which selects the touch path.
	/// </summary>
	private void initControls()
	{
		this._bControlsTouch = ((Application.platform == RuntimePlatform.WindowsPlayer)
			|| (Application.platform == RuntimePlatform.WindowsEditor)
			|| (Application.platform == RuntimePlatform.OSXEditor)
			|| (Application.platform == RuntimePlatform.OSXPlayer)
			|| (Application.platform == RuntimePlatform.LinuxPlayer));
		this._bControlsTouch = !this._bControlsTouch;
	}

	/// <summary>
	/// All board arrays are sized [columns, rows] from the level. Booster stock is read from
	/// PlayerPrefs, and the scene's move counter and happy-moment score start at zero.
	/// </summary>
	private void initVar()
	{
		this._iWorld = new int[this._confLevel._iTOTAL_COLS, this._confLevel._iTOTAL_ROWS];
		this._goGameObjs = new GameObject[this._confLevel._iTOTAL_COLS, this._confLevel._iTOTAL_ROWS];
		this._goGameObjsExpl = new GameObject[this._confLevel._iTOTAL_COLS, this._confLevel._iTOTAL_ROWS];
		this._goTileObjs = new GameObject[this._confLevel._iTOTAL_COLS, this._confLevel._iTOTAL_ROWS];
		this._goGameObjsBlock = new GameObject[this._confLevel._iTOTAL_COLS, this._confLevel._iTOTAL_ROWS];
		this._scrGameObj = new Jewel[this._confLevel._iTOTAL_COLS, this._confLevel._iTOTAL_ROWS];
		this._scrGameObjExplosion = new JewelExplosion[this._confLevel._iTOTAL_COLS, this._confLevel._iTOTAL_ROWS];
		this._scrGameTile = new Block[this._confLevel._iTOTAL_COLS, this._confLevel._iTOTAL_ROWS];
		this._v3Scale = base.transform.localScale;
		this._v3Position = base.transform.position;
		// The first hint waits 2 seconds longer than later ones; resetAutohint uses plain
		// _fHintDelay.
		this._fTimeToShowHint = this._confGame._fHintDelay + 2f;
		this._iBonusMove = PlayerPrefs.GetInt("bonusMove", 0);
		this._iBonusDestroy = PlayerPrefs.GetInt("bonusDestroy", 0);
		this._iBonusRandom = PlayerPrefs.GetInt("bonusRandom", 0);
		this._scrSceneGame.movesCounter = 0;
		this._scrSceneGame.scoreBeforeHappy = 0;
		this._scrSceneGame.SetBonusTexts();
	}

	/// <summary>
	/// Three static batch containers, created under the static container and handed to
	/// LevelConfig.initLevel, which builds the board background under them.
	/// </summary>
	private void initGameObjects()
	{
		this._goGameWorldStatic = new GameObject();
		this._goGameWorldStatic.name = "1.World";
		this._goGameWorldStatic.transform.parent = this._gameObjects._goGameStaticContainer.transform;
		this._goGameWorldStatic.AddComponent<tk2dStaticSpriteBatcher>();
		this._goGameWorldStatic2 = new GameObject();
		this._goGameWorldStatic2.name = "1.World2";
		this._goGameWorldStatic2.transform.parent = this._gameObjects._goGameStaticContainer.transform;
		this._goGameWorldStatic2.AddComponent<tk2dStaticSpriteBatcher>();
		this._goGameWorldStaticShadow = new GameObject();
		this._goGameWorldStaticShadow.name = "2.Shadow";
		this._goGameWorldStaticShadow.transform.parent = this._gameObjects._goGameStaticContainer.transform;
		this._goGameWorldStaticShadow.AddComponent<tk2dStaticSpriteBatcher>();
	}

	/// <summary>
	/// All four components are fetched before any Init runs. Three controllers receive this Game;
	/// the message controller gets the game config.
	/// </summary>
	private void initSctripts()
	{
		this._scrFireballController = this._gameObjects._goFireballContainer.GetComponent<FireballController>();
		this._scrMessageController = this._gameObjects._goMessageContainer.GetComponent<MessageController>();
		this._scrHintController = base.GetComponent<HintController>();
		this._scrReshuffleController = this._gameObjects._goReshuffleContainer.GetComponent<ReshuffleController>();
		this._scrFireballController.Init(this);
		this._scrMessageController.Init(this._confGame);
		this._scrHintController.Init(this);
		this._scrReshuffleController.Init(this);
	}

	/// <summary>
	/// The level config loaded here supplies every size and layout array read afterwards.
	/// </summary>
	private void initConfig()
	{
		this._confGame = this._confManager._confGame;
		this._confLevel = this._confManager.loadLevelWithPath(this._sLevelPath, false);
	}

	private void initLevel()
	{
		this._confLevel.initLevel(this._goGameWorldStatic, this._goGameWorldStatic2, this._goGameWorldStaticShadow, this._tk2dSpriteCollection);
		this._confLevel.createLevel();
	}

	/// <summary>
	/// Tears the board down. The board scale goes back to one even when no level was loaded; then
	/// the per-cell objects, generators, arrows, fireballs and swap effects are destroyed before
	/// the shared reset. Afterwards the level must be built again with startGame.
	/// </summary>
	public void free()
	{
		this._gameObjects._goGameBoard.transform.localScale = Vector3.one;
		if (this._confLevel == null)
		{
			return;
		}
		// Walks the same cells, in the same order, that createActiveGameWorld filled.
		for (int i = this._confLevel._iTOTAL_ROWS - 1; i >= 0; i--)
		{
			for (int j = this._confGame._iStartValue; j < this._confLevel._iTOTAL_COLS; j++)
			{
				if (this._goGameObjs != null)
				{
					UnityEngine.Object.Destroy(this._goGameObjs[j, i]);
				}
				if (this._goGameObjsBlock[j, i] != null)
				{
					UnityEngine.Object.Destroy(this._goGameObjsBlock[j, i]);
				}
				if (this._goGameObjsExpl[j, i] != null)
				{
					UnityEngine.Object.Destroy(this._goGameObjsExpl[j, i]);
				}
				if (this._scrGameTile[j, i] != null)
				{
					UnityEngine.Object.Destroy(this._scrGameTile[j, i]);
				}
			}
		}
		// Destroys the downfall arrows too, since createDownfallArrow adds them to this list.
		for (int k = this._confGame._iStartValue; k < this._alJewelEscapeGenerator.Count; k++)
		{
			UnityEngine.Object.Destroy(this._alJewelEscapeGenerator[k] as GameObject);
		}
		this._alJewelEscapeGenerator.Clear();
		this._alJewelEscapeGeneratorscript.Clear();
		this._confLevel.clearAllData();
		this._scrTmpSelected = null;
		this._scrTmpSwapped = null;
		this._scrFireballController.FreeFireballs();
		if (this._swapEffect[0])
		{
			UnityEngine.Object.Destroy(this._swapEffect[0].gameObject);
		}
		if (this._swapEffect[1])
		{
			UnityEngine.Object.Destroy(this._swapEffect[1].gameObject);
		}
		this._bEnable = false;
		this.reserVar();
	}

	/// <summary>
	/// Two passes: fixed-colour jewels first, then random ones, so random picks can avoid matching
	/// the fixed layout. Level arrays are stored top row first, hence the row loop running downward
	/// while _iPosition counts up.
	/// </summary>
	private void createActiveGameWorld()
	{
		int _iPosition = 0;
		for (int i = this._confLevel._iTOTAL_ROWS - 1; i >= 0; i--)
		{
			for (int j = this._confGame._iStartValue; j < this._confLevel._iTOTAL_COLS; j++)
			{
				// _iWorld is filled cell by cell before createJewel, whose hole check reads the
				// value just written.
				this._iWorld[j, i] = this._confLevel._iGameWorld[_iPosition];
				// Explosion objects are made in this first pass for every non-hole cell, including
				// cells whose random jewel is created in the second pass.
				this.createJewelExplosion(j, i, this._iWorld[j, i], _iPosition);
				// A level value from _iStartValue up to _iTotalColors is a fixed colour; above
				// that, or -1, it means a random colour, picked in the second pass.
				if (this._confLevel._iGameJewels[_iPosition] <= this._confLevel._iTotalColors && this._confLevel._iGameJewels[_iPosition] != -1)
				{
					this.createJewel(j, i, _iPosition, this._confLevel._iGameJewels[_iPosition], this._confLevel._iGameJewelBonus[_iPosition], this._confLevel._iGameJewelExtra[_iPosition]);
				}
				// Cell types above _iStartValue get a Block, except type 4, which gets an escape
				// generator instead.
				if (this._confLevel._iGameWorld[_iPosition] > this._confGame._iStartValue && this._confLevel._iGameWorld[_iPosition] != 4)
				{
					this.createBlocks(j, i, this._confLevel._iGameWorld[_iPosition], _iPosition);
				}
				if (this._confLevel._iGameWorld[_iPosition] == 4)
				{
					this.createEscapeGenerator(j, i, this._confLevel._iGameWorld[_iPosition], _iPosition);
				}
				_iPosition++;
			}
		}
		_iPosition = 0;
		for (int k = this._confLevel._iTOTAL_ROWS - 1; k >= 0; k--)
		{
			for (int l = this._confGame._iStartValue; l < this._confLevel._iTOTAL_COLS; l++)
			{
				if (this._confLevel._iGameJewels[_iPosition] > this._confLevel._iTotalColors || this._confLevel._iGameJewels[_iPosition] == -1)
				{
					this.createJewel(l, k, _iPosition, this._confLevel._iGameJewels[_iPosition], this._confLevel._iGameJewelBonus[_iPosition], this._confLevel._iGameJewelExtra[_iPosition]);
				}
				// Runs for every cell once all random jewels exist. It re-checks each cell against
				// neighbours that did not exist when the cell was made.
				this.StartJewelTest(l, k, _iPosition, this._confLevel._iGameJewels[_iPosition], this._confLevel._iGameJewelBonus[_iPosition], this._confLevel._iGameJewelExtra[_iPosition]);
				_iPosition++;
			}
		}
		if (this._confLevel._bModeDownfall)
		{
			this.createDownfallArrow();
		}
	}

	/// <summary>
	/// Same two-pass order as createActiveGameWorld, but it repositions and recolours existing
	/// objects instead of instantiating new ones.
	/// </summary>
	private void restartActiveGameWorld()
	{
		for (int i = this._confLevel._iTOTAL_ROWS - 1; i >= 0; i--)
		{
			for (int j = this._confGame._iStartValue; j < this._confLevel._iTOTAL_COLS; j++)
			{
				// Both script grids are emptied first, so colour picks during the rebuild see only
				// jewels already reactivated, not the previous game's board.
				this._scrGameObj[j, i] = null;
				this._scrGameTile[j, i] = null;
			}
		}
		int _iPosition = this._confGame._iStartValue;
		for (int k = this._confLevel._iTOTAL_ROWS - 1; k >= 0; k--)
		{
			for (int l = this._confGame._iStartValue; l < this._confLevel._iTOTAL_COLS; l++)
			{
				if (this._confLevel._iGameJewels[_iPosition] <= this._confLevel._iTotalColors && this._confLevel._iGameJewels[_iPosition] != -1)
				{
					this.restartJewel(l, k, _iPosition, this._confLevel._iGameJewels[_iPosition], this._confLevel._iGameJewelBonus[_iPosition], this._confLevel._iGameJewelExtra[_iPosition]);
				}
				// restartBlocks acts only where a Block object exists. A type-4 generator cell got
				// none, so nothing happens there.
				if (this._confLevel._iGameWorld[_iPosition] > this._confGame._iStartValue)
				{
					this.restartBlocks(l, k, this._confLevel._iGameWorld[_iPosition], _iPosition);
				}
				_iPosition++;
			}
		}
		_iPosition = this._confGame._iStartValue;
		for (int m = this._confLevel._iTOTAL_ROWS - 1; m >= 0; m--)
		{
			for (int n = this._confGame._iStartValue; n < this._confLevel._iTOTAL_COLS; n++)
			{
				if (this._confLevel._iGameJewels[_iPosition] > this._confLevel._iTotalColors || this._confLevel._iGameJewels[_iPosition] == -1)
				{
					this.restartJewel(n, m, _iPosition, this._confLevel._iGameJewels[_iPosition], this._confLevel._iGameJewelBonus[_iPosition], this._confLevel._iGameJewelExtra[_iPosition]);
				}
				_iPosition++;
			}
		}
	}

	private void createSwapEffect()
	{
		// Two instances of the same prefab, parked at the origin until switchBalloons moves them
		// onto a swap.
		this._swapEffect = new ParticleSystem[2];
		GameObject _goSwapEffect = UnityEngine.Object.Instantiate<GameObject>(this._gameObjects._goPrefSwapEffect, Vector3.zero, base.transform.rotation);
		_goSwapEffect.transform.parent = this._gameObjects._goUniversalContainer.transform;
		_goSwapEffect.transform.position = Vector3.zero;
		_goSwapEffect.name = "ps_swipe1";
		this._swapEffect[0] = _goSwapEffect.GetComponent<ParticleSystem>();
		this._swapEffect[0].transform.position = Vector3.zero;
		_goSwapEffect = UnityEngine.Object.Instantiate<GameObject>(this._gameObjects._goPrefSwapEffect, Vector3.zero, base.transform.rotation);
		_goSwapEffect.transform.parent = this._gameObjects._goUniversalContainer.transform;
		_goSwapEffect.transform.position = Vector3.zero;
		_goSwapEffect.name = "ps_swipe2";
		this._swapEffect[1] = _goSwapEffect.GetComponent<ParticleSystem>();
		this._swapEffect[1].transform.position = Vector3.zero;
	}

	private void createDynamicGameWorldOnject(int _iX, int _iY, int _iType, int _iPosition)
	{
	}

	/// <summary>
	/// Creates the jewel for one cell; holes get nothing. For a random colour it picks from
	/// _iStartValue up to but not including _iTotalColors (Random.Range on ints excludes the
	/// maximum). It retries, up to 1000 times, until testGroupObject finds no same-coloured
	/// neighbour in the row or column, so even a pair is avoided. Cells not created yet are null
	/// and never match.
	/// </summary>
	private void createJewel(int _iX, int _iY, int _iPosition, int _iType, int _iBonus, int _iExtra)
	{
		if (this._iWorld[_iX, _iY] == -1)
		{
			return;
		}
		this._goGameObjs[_iX, _iY] = UnityEngine.Object.Instantiate<GameObject>(this._gameObjects._goPrefGameObj, this._confLevel._v3AllGameObjectPosition[_iX, _iY], base.transform.rotation);
		this._goGameObjs[_iX, _iY].transform.parent = this._gameObjects._goGameObjContainer.transform;
		this._goGameObjs[_iX, _iY].transform.localScale = Vector3.one;
		this._goGameObjs[_iX, _iY].name = "Jewel" + _iPosition;
		this._scrGameObj[_iX, _iY] = this._goGameObjs[_iX, _iY].GetComponent<Jewel>();
		this._scrGameObj[_iX, _iY].createJewel(this, this._confGame);
		int _iTries = 0;
		int _iColor = _iType;
		// Fixed colours skip the pick loop and are used as given.
		if (_iColor > this._confLevel._iTotalColors || _iColor == -1)
		{
			for (;;)
			{
				_iColor = UnityEngine.Random.Range(this._confGame._iStartValue, this._confLevel._iTotalColors);
				this._alJewelTestGroup.Clear();
				this.testGroupObject(this._alJewelTestGroup, _iX, _iY, _iColor);
				_iTries++;
				// A list no longer than _iStartValue means no neighbour matched. After 1000 tries
				// the last pick is kept even if it matches.
				if (this._alJewelTestGroup.Count <= this._confGame._iStartValue || _iTries >= 1000)
				{
					break;
				}
			}
		}
		this._iTotalActiveJewels++;
		// Activation passes the normal bonus, so the level's bonus and rope are applied
		// afterwards, on top of the activated jewel.
		this._scrGameObj[_iX, _iY].activateJewel(_iX, _iY, _iColor, (int)Game.BonusModifier.normal, this._confGame._iStartValue);
		if (_iBonus > this._confGame._iStartValue)
		{
			this.setJewelBonus(_iX, _iY, _iBonus);
		}
		if (_iExtra > this._confGame._iStartValue)
		{
			this.setJewelExtra(_iX, _iY, _iExtra);
		}
	}

	/// <summary>
	/// The restart version of createJewel. It reuses the object already in the cell, moves it to
	/// the board-scaled position, resets it, repeats the colour pick, and plays the touchdown
	/// animation.
	/// </summary>
	private void restartJewel(int _iX, int _iY, int _iPosition, int _iType, int _iBonus, int _iExtra)
	{
		if (this._iWorld[_iX, _iY] == -1)
		{
			return;
		}
		this._goGameObjs[_iX, _iY].transform.position = this.GetTargetPosition(_iX, _iY);
		this._scrGameObj[_iX, _iY] = this._goGameObjs[_iX, _iY].GetComponent<Jewel>();
		this._scrGameObj[_iX, _iY].createJewel(this, this._confGame);
		int _iTries = 0;
		int _iColor = _iType;
		if (_iColor > this._confLevel._iTotalColors || _iColor == -1)
		{
			for (;;)
			{
				_iColor = UnityEngine.Random.Range(this._confGame._iStartValue, this._confLevel._iTotalColors);
				this._alJewelTestGroup.Clear();
				this.testGroupObject(this._alJewelTestGroup, _iX, _iY, _iColor);
				_iTries++;
				if (this._alJewelTestGroup.Count <= this._confGame._iStartValue || _iTries >= 1000)
				{
					break;
				}
			}
		}
		this._iTotalActiveJewels++;
		this._scrGameObj[_iX, _iY].reset();
		this._scrGameObj[_iX, _iY].activateJewel(_iX, _iY, _iColor, (int)Game.BonusModifier.normal, this._confGame._iStartValue);
		if (_iBonus > this._confGame._iStartValue)
		{
			this.setJewelBonus(_iX, _iY, _iBonus);
		}
		if (_iExtra > this._confGame._iStartValue)
		{
			this.setJewelExtra(_iX, _iY, _iExtra);
		}
		this._scrGameObj[_iX, _iY].playAnimation(this._scrGameObj[_iX, _iY]._animations._Touchdown, false);
	}

	/// <summary>
	/// Second-pass check for one cell: if testGroupObject finds a same-coloured neighbour for the
	/// level value, the jewel is reset and reactivated in place.
	/// </summary>
	private void StartJewelTest(int _iX, int _iY, int _iPosition, int _iType, int _iBonus, int _iExtra)
	{
		if (this._iWorld[_iX, _iY] == -1)
		{
			return;
		}
		// The list isn't cleared first, so anything left in it from earlier calls also counts
		// here.
		this.testGroupObject(this._alJewelTestGroup, _iX, _iY, _iType);
		if (this._alJewelTestGroup.Count == this._confGame._iStartValue)
		{
			return;
		}
		this._goGameObjs[_iX, _iY].transform.position = this.GetTargetPosition(_iX, _iY);
		this._scrGameObj[_iX, _iY] = this._goGameObjs[_iX, _iY].GetComponent<Jewel>();
		this._scrGameObj[_iX, _iY].createJewel(this, this._confGame);
		int _iTries = 0;
		// A fixed level colour skips the pick loop and keeps its colour, so only random-colour
		// cells can change here.
		int _iColor = _iType;
		if (_iColor > this._confLevel._iTotalColors || _iColor == -1)
		{
			for (;;)
			{
				_iColor = UnityEngine.Random.Range(this._confGame._iStartValue, this._confLevel._iTotalColors);
				this._alJewelTestGroup.Clear();
				this.testGroupObject(this._alJewelTestGroup, _iX, _iY, _iColor);
				_iTries++;
				if (this._alJewelTestGroup.Count <= this._confGame._iStartValue || _iTries >= 1000)
				{
					break;
				}
			}
		}
		this._scrGameObj[_iX, _iY].reset();
		this._scrGameObj[_iX, _iY].activateJewel(_iX, _iY, _iColor, (int)Game.BonusModifier.normal, this._confGame._iStartValue);
		if (_iBonus > this._confGame._iStartValue)
		{
			this.setJewelBonus(_iX, _iY, _iBonus);
		}
		if (_iExtra > this._confGame._iStartValue)
		{
			this.setJewelExtra(_iX, _iY, _iExtra);
		}
		this._scrGameObj[_iX, _iY].playAnimation(this._scrGameObj[_iX, _iY]._animations._Touchdown, false);
	}

	/// <summary>
	/// Maps a level bonus code onto the matching Jewel setter. Codes not listed, such as 6, 8 and
	/// 9, leave the jewel unchanged.
	/// </summary>
	private void setJewelBonus(int _iX, int _iY, int _iBonus)
	{
		switch (_iBonus)
		{
		case (int)Game.BonusModifier.normal:
			return;
		case (int)Game.BonusModifier.cross_bomb_bonus:
			this._scrGameObj[_iX, _iY].setClassicBomb((int)Game.BonusModifier.cross_bomb_bonus, false);
			return;
		case (int)Game.BonusModifier.vertical_bomb_bonus:
			this._scrGameObj[_iX, _iY].setVerticalBomb((int)Game.BonusModifier.vertical_bomb_bonus, false);
			return;
		case (int)Game.BonusModifier.horizontal_bomb_bonus:
			this._scrGameObj[_iX, _iY].setHorizontalBomb((int)Game.BonusModifier.horizontal_bomb_bonus, false);
			return;
		case (int)Game.BonusModifier.spectrum_cross_bomb_bonus:
			this._scrGameObj[_iX, _iY].setSpectrumBomb((int)Game.BonusModifier.spectrum_cross_bomb_bonus);
			return;
		case (int)Game.BonusModifier.fairy_bonus:
			this._scrGameObj[_iX, _iY].setEscapeObject((int)Game.BonusModifier.fairy_bonus);
			return;
		// A downfall jewel also tells the scene, so its downfall state is set up.
		case (int)Game.BonusModifier.downfall_bonus:
			this._scrGameObj[_iX, _iY].setDownfallObject((int)Game.BonusModifier.downfall_bonus, false);
			this._scrSceneGame.setDownfallProperty();
			return;
		case (int)Game.BonusModifier.cage_bonus:
			this._scrGameObj[_iX, _iY].SetBoxObject((int)Game.BonusModifier.cage_bonus, false);
			return;
		case (int)Game.BonusModifier.cage_two_level_bonus:
			this._scrGameObj[_iX, _iY].SetBoxObject((int)Game.BonusModifier.cage_two_level_bonus, false);
			return;
		case (int)Game.BonusModifier.cage_three_level_bonus:
			this._scrGameObj[_iX, _iY].SetBoxObject((int)Game.BonusModifier.cage_three_level_bonus, false);
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Rope levels 1 to 3 are passed to SetRopeObject unchanged; any other value leaves the jewel
	/// as it is.
	/// </summary>
	private void setJewelExtra(int _iX, int _iY, int _iExtra)
	{
		switch (_iExtra)
		{
		case (int)Game.ExtrasModifier.normal:
			return;
		case (int)Game.ExtrasModifier.one_extra_cage_level:
			this._scrGameObj[_iX, _iY].SetRopeObject((int)Game.ExtrasModifier.one_extra_cage_level, false);
			return;
		case (int)Game.ExtrasModifier.two_extras_cage_level:
			this._scrGameObj[_iX, _iY].SetRopeObject((int)Game.ExtrasModifier.two_extras_cage_level, false);
			return;
		case (int)Game.ExtrasModifier.three_extras_cage_level:
			this._scrGameObj[_iX, _iY].SetRopeObject((int)Game.ExtrasModifier.three_extras_cage_level, false);
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// The z value of -4 differs from blocks and generators at -2.5 and swap effects at -2.
	/// </summary>
	private void createJewelExplosion(int _iX, int _iY, int _iType, int _iPosition)
	{
		if (_iType == -1)
		{
			return;
		}
		this._goGameObjsExpl[_iX, _iY] = UnityEngine.Object.Instantiate<GameObject>(this._gameObjects._goPrefGameExplosion, this._confLevel._v3AllGameObjectPosition[_iX, _iY], base.transform.rotation);
		this._goGameObjsExpl[_iX, _iY].transform.parent = this._gameObjects._goGameObjExplosionContainer.transform;
		this._goGameObjsExpl[_iX, _iY].name = "Explosion" + _iPosition;
		Vector3 _v3CellPosition = this._confLevel._v3AllGameObjectPosition[_iX, _iY];
		this._goGameObjsExpl[_iX, _iY].transform.position = new Vector3(_v3CellPosition.x, _v3CellPosition.y, -4f);
		this._scrGameObjExplosion[_iX, _iY] = this._goGameObjsExpl[_iX, _iY].GetComponent<JewelExplosion>();
		this._scrGameObjExplosion[_iX, _iY].Init(this, this._confGame);
	}

	/// <summary>
	/// Creates the Block for one cell at z -2.5 and activates it with the level cell type.
	/// </summary>
	private void createBlocks(int _iX, int _iY, int _iType, int _iPosition)
	{
		if (_iType == -1)
		{
			return;
		}
		this._goGameObjsBlock[_iX, _iY] = UnityEngine.Object.Instantiate<GameObject>(this._gameObjects._goPrefTileObj, this._confLevel._v3AllGameObjectPosition[_iX, _iY], base.transform.rotation);
		this._goGameObjsBlock[_iX, _iY].transform.parent = this._gameObjects._goTileObjContainer.transform;
		this._goGameObjsBlock[_iX, _iY].name = "Block" + _iPosition;
		Vector3 _v3CellPosition = this._confLevel._v3AllGameObjectPosition[_iX, _iY];
		this._goGameObjsBlock[_iX, _iY].transform.position = new Vector3(_v3CellPosition.x, _v3CellPosition.y, -2.5f);
		this._scrGameTile[_iX, _iY] = this._goGameObjsBlock[_iX, _iY].GetComponent<Block>();
		this._scrGameTile[_iX, _iY].createBlock(this);
		this._scrGameTile[_iX, _iY].activeBlock(_iX, _iY, _iType);
	}

	/// <summary>
	/// Reactivates the Block left from the previous build; cells without one stay empty.
	/// </summary>
	private void restartBlocks(int _iX, int _iY, int _iType, int _iPosition)
	{
		if (_iType == -1)
		{
			return;
		}
		if (this._goGameObjsBlock[_iX, _iY] != null)
		{
			this._scrGameTile[_iX, _iY] = this._goGameObjsBlock[_iX, _iY].GetComponent<Block>();
			this._scrGameTile[_iX, _iY].createBlock(this);
			this._scrGameTile[_iX, _iY].activeBlock(_iX, _iY, _iType);
		}
	}

	/// <summary>
	/// The generator's GameObject goes into one list, for free to destroy, and its script into
	/// another, for checkAddEscaper.
	/// </summary>
	private void createEscapeGenerator(int _iX, int _iY, int _iType, int _iPosition)
	{
		if (_iType == this._confGame._iStartValue)
		{
			return;
		}
		GameObject _goEscapeGenerator = UnityEngine.Object.Instantiate<GameObject>(this._gameObjects._goPrefEscapeGenerator, this._confLevel._v3AllGameObjectPosition[_iX, _iY], base.transform.rotation);
		_goEscapeGenerator.transform.parent = this._gameObjects._goTileObjContainer.transform;
		_goEscapeGenerator.name = "Block" + _iPosition;
		Vector3 _v3CellPosition = this._confLevel._v3AllGameObjectPosition[_iX, _iY];
		_goEscapeGenerator.transform.position = new Vector3(_v3CellPosition.x, _v3CellPosition.y, -2.5f);
		this._alJewelEscapeGenerator.Add(_goEscapeGenerator);
		EscapeGenerator _scrEscapeGenerator = _goEscapeGenerator.GetComponent<EscapeGenerator>();
		_scrEscapeGenerator.activateEscapeGenerator(_iX, _iY);
		this._alJewelEscapeGeneratorscript.Add(_scrEscapeGenerator);
	}

	/// <summary>
	/// Places one arrow below each column whose row 0 is not a hole, at an offset of -1.3 rows from
	/// row 0 through getPositionY.
	/// </summary>
	private void createDownfallArrow()
	{
		for (int i = this._confGame._iStartValue; i < this._confLevel._iTOTAL_COLS; i++)
		{
			if (this.isPossibleGamePosition(i, 0))
			{
				Vector3 _v3ArrowPosition = new Vector3(this._confLevel.getPositionX(i), this._confLevel.getPositionY(-1.3f, 0), -2.5f);
				GameObject _goArrow = UnityEngine.Object.Instantiate<GameObject>(this._gameObjects._goPrefDownfallArrow, _v3ArrowPosition, base.transform.rotation);
				_goArrow.transform.parent = this._gameObjects._goTileObjContainer.transform;
				_goArrow.name = "Arrow";
				this._alJewelEscapeGenerator.Add(_goArrow);
			}
		}
	}

	private void createGameObjects()
	{
	}

	/// <summary>
	/// Touch input, handled only while the state is free. A press selects the jewel under the first
	/// touch; a move records the latest position; on release the first direction whose difference
	/// passes _iDistance is used. Horizontal checks come before vertical ones, so a drag of 30
	/// pixels left and 40 up counts as left.
	/// </summary>
	private void inputGameTouch()
	{
		if (this._eInputState == Game.InputState.free)
		{
			if (Input.touchCount > this._confGame._iStartValue)
			{
				Touch touch = Input.GetTouch(this._confGame._iStartValue);
				if (touch.phase == TouchPhase.Began)
				{
					this._v2InputTouchFp = touch.position;
					this._v2InputTouchLp = touch.position;
					this._bGlobalProtection = false;
					this._scrMessageController.resetCounter();
					this._scrTmpSelected = this.getSelectedJewel(touch.position);
					if (this._scrTmpSelected == null)
					{
						this._eInputState = Game.InputState.free;
						return;
					}
					if (!this._scrTmpSelected.isEnable())
					{
						this._eInputState = Game.InputState.free;
						return;
					}
					this._scrTmpSelected.playAnimation(this._scrTmpSelected._animations._Select, false);
					this._eInputState = Game.InputState.selected;
					// At this point both stored positions hold the press position, so the 5-pixel
					// test passes and the booster destroys the tapped jewel right away.
					if (this._bActiveBonus)
					{
						if (Mathf.Abs(this._v2InputTouchFp.x - this._v2InputTouchLp.x) < 5f
							&& Mathf.Abs(this._v2InputTouchFp.y - this._v2InputTouchLp.y) < 5f)
						{
							this.GetBonusDestroy(this._scrTmpSelected._iX, this._scrTmpSelected._iY);
						}
						Input.ResetInputAxes();
						this._eInputState = Game.InputState.free;
						return;
					}
				}
				if (touch.phase == TouchPhase.Moved)
				{
					this._v2InputTouchLp = touch.position;
					return;
				}
				if (touch.phase == TouchPhase.Ended)
				{
					if (this._v2InputTouchFp.x - this._v2InputTouchLp.x > this._iDistance)
					{
						this.swipeJewel(Game.Direction.left, this._scrTmpSelected._iX, this._scrTmpSelected._iY);
						return;
					}
					if (this._v2InputTouchFp.x - this._v2InputTouchLp.x < -this._iDistance)
					{
						this.swipeJewel(Game.Direction.right, this._scrTmpSelected._iX, this._scrTmpSelected._iY);
						return;
					}
					if (this._v2InputTouchFp.y - this._v2InputTouchLp.y < -this._iDistance)
					{
						this.swipeJewel(Game.Direction.down, this._scrTmpSelected._iX, this._scrTmpSelected._iY);
						return;
					}
					if (this._v2InputTouchFp.y - this._v2InputTouchLp.y > this._iDistance)
					{
						this.swipeJewel(Game.Direction.up, this._scrTmpSelected._iX, this._scrTmpSelected._iY);
						return;
					}
				}
			}
			else
			{
				// No touch at all returns input to free.
				Input.ResetInputAxes();
				this._eInputState = Game.InputState.free;
			}
		}
	}

	/// <summary>
	/// Keys A, S and D fire the random, destroy and extra-move boosters. The button press picks a
	/// jewel by raycast and records where it happened; later held frames measure the drag from that
	/// point.
	/// </summary>
	private void inputGameMouse()
	{
		if (Input.GetKeyDown(KeyCode.A))
		{
			this.GetBonusRandom();
		}
		if (Input.GetKeyDown(KeyCode.S))
		{
			this.SetBonusActive(true);
		}
		if (Input.GetKeyDown(KeyCode.D))
		{
			this.GetBonusMove();
		}
		// GetMouseButton is true on every held frame, not only the first, so the free and selected
		// branches handle the press and the drag on different frames.
		if (Input.GetMouseButton(this._confGame._iStartValue))
		{
			if (this._eInputState == Game.InputState.free)
			{
				this._v3InputMouse = Input.mousePosition;
				this._bGlobalProtection = false;
				this._scrMessageController.resetCounter();
				this._scrTmpSelected = this.getSelectedJewel(Input.mousePosition);
				if (this._scrTmpSelected == null)
				{
					Input.ResetInputAxes();
					this._eInputState = Game.InputState.free;
					return;
				}
				if (!this._scrTmpSelected.isEnable())
				{
					Input.ResetInputAxes();
					this._eInputState = Game.InputState.free;
					return;
				}
				this._scrTmpSelected.playAnimation(this._scrTmpSelected._animations._Select, false);
				this._eInputState = Game.InputState.selected;
			}
			else if (this._eInputState == Game.InputState.selected)
			{
				float _fDeltaX = Input.mousePosition.x - this._v3InputMouse.x;
				float _fDeltaY = Input.mousePosition.y - this._v3InputMouse.y;
				if (this._scrTmpSelected == null)
				{
					this._eInputState = Game.InputState.free;
					return;
				}
				
				// With the destroy booster armed, a press held still for a frame (both deltas
				// under 5 pixels) destroys the selected jewel. Moving further first just cancels
				// the selection.
				if (this._bActiveBonus)
				{
					if (Mathf.Abs(_fDeltaX) < 5f
						&& Mathf.Abs(_fDeltaY) < 5f)
					{
						this.GetBonusDestroy(this._scrTmpSelected._iX, this._scrTmpSelected._iY);
					}
					Input.ResetInputAxes();
					this._eInputState = Game.InputState.free;
					return;
				}
				// The larger axis wins. A delta of (20, 10) is a right swipe, since 20 is over 17.
				// A delta of (12, 10) passes neither threshold, so the jewel stays selected while
				// the button is held.
				if (Mathf.Abs(_fDeltaX) > Mathf.Abs(_fDeltaY))
				{
					if (_fDeltaX > this._iDistance)
					{
						this.swipeJewel(Game.Direction.right, this._scrTmpSelected._iX, this._scrTmpSelected._iY);
						return;
					}
					if (_fDeltaX < -this._iDistance)
					{
						this.swipeJewel(Game.Direction.left, this._scrTmpSelected._iX, this._scrTmpSelected._iY);
						return;
					}
				}
				else
				{
					// A positive screen-y delta maps to Direction.down, the neighbour at row + 1.
					if (_fDeltaY > this._iDistance)
					{
						this.swipeJewel(Game.Direction.down, this._scrTmpSelected._iX, this._scrTmpSelected._iY);
						return;
					}
					if (_fDeltaY < -this._iDistance)
					{
						this.swipeJewel(Game.Direction.up, this._scrTmpSelected._iX, this._scrTmpSelected._iY);
						return;
					}
				}
			}
		}
		else
		{
			// Releasing the button always returns to free.
			Input.ResetInputAxes();
			this._eInputState = Game.InputState.free;
		}
	}

	/// <summary>
	/// Raycasts up to 100 units from the main camera through the screen point. Returns the Jewel on
	/// the hit collider, or null when nothing is hit or the hit object has no Jewel.
	/// </summary>
	private Jewel getSelectedJewel(Vector3 _v3Input)
	{
		Ray ray = Camera.main.ScreenPointToRay(_v3Input);
		RaycastHit raycastHit;
		if (!Physics.Raycast(ray, out raycastHit, 100f))
		{
			return null;
		}
		GameObject _goHit = raycastHit.collider.gameObject;
		if (_goHit == null)
		{
			return null;
		}
		return _goHit.GetComponent<Jewel>();
	}

	/// <summary>
	/// The default -1 coordinates fail isPossiblePosX, so a call without coordinates does nothing.
	/// Each direction checks the neighbour is on the board and swappable before switchBalloons
	/// starts the move.
	/// </summary>
	private void swipeJewel(Game.Direction _eDirection, int _iX = -1, int _iY = -1)
	{
		if (!this.isPossiblePosX(_iX))
		{
			return;
		}
		if (!this.isPossiblePosY(_iY))
		{
			return;
		}
		// The play state is set to _eSwap before the neighbour checks, so it also changes when the
		// swap is refused.
		this._ePlayState = Game.GameplayState._eSwap;
		switch (_eDirection)
		{
		// Down pairs the jewel with row + 1; the bound check keeps that row on the board.
		case Game.Direction.down:
			if (_iY + 1 >= this._confLevel._iTOTAL_ROWS)
			{
				return;
			}
			if (!this.isPossibleSwitch(_iX, _iY + this._confGame._iDefIntVal))
			{
				return;
			}
			this.switchBalloons(true);
			this.playSound(this._acSwap);
			return;
		case Game.Direction.left:
			if (_iX - this._confGame._iDefIntVal < 0)
			{
				return;
			}
			if (!this.isPossibleSwitch(_iX - this._confGame._iDefIntVal, _iY))
			{
				return;
			}
			this.switchBalloons(true);
			this.playSound(this._acSwap);
			return;
		case Game.Direction.right:
			if (_iX + this._confGame._iDefIntVal >= this._confLevel._iTOTAL_COLS)
			{
				return;
			}
			if (!this.isPossibleSwitch(_iX + this._confGame._iDefIntVal, _iY))
			{
				return;
			}
			this.switchBalloons(true);
			this.playSound(this._acSwap);
			return;
		case Game.Direction.up:
			if (_iY - this._confGame._iDefIntVal < this._confGame._iStartValue)
			{
				return;
			}
			if (!this.isPossibleSwitch(_iX, _iY - this._confGame._iDefIntVal))
			{
				return;
			}
			this.switchBalloons(true);
			this.playSound(this._acSwap);
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Refuses a missing or disabled target, and any pair where either jewel is in a cage or held
	/// by a rope. On success it stores the target in _scrTmpSwapped, which switchBalloons and the
	/// later match resolution rely on.
	/// </summary>
	private bool isPossibleSwitch(int _iX, int _iY)
	{
		if (this._scrGameObj[_iX, _iY] == null)
		{
			return false;
		}
		if (!this._scrGameObj[_iX, _iY].isEnable())
		{
			return false;
		}
		if ((this._scrTmpSelected._iBonus == (int)Game.BonusModifier.cage_bonus) || (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.cage_bonus)
			|| (this._scrTmpSelected._iBonus == (int)Game.BonusModifier.cage_two_level_bonus) || (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.cage_two_level_bonus)
			|| (this._scrTmpSelected._iBonus == (int)Game.BonusModifier.cage_three_level_bonus) || (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.cage_three_level_bonus))
		{
			return false;
		}
		if (this._scrTmpSelected._iExtra == (int)Game.ExtrasModifier.one_extra_cage_level || (this._scrGameObj[_iX, _iY]._iExtra == (int)Game.ExtrasModifier.one_extra_cage_level)
			|| (this._scrTmpSelected._iExtra == (int)Game.ExtrasModifier.two_extras_cage_level) || (this._scrGameObj[_iX, _iY]._iExtra == (int)Game.ExtrasModifier.two_extras_cage_level)
			|| (this._scrTmpSelected._iExtra == (int)Game.ExtrasModifier.three_extras_cage_level) || (this._scrGameObj[_iX, _iY]._iExtra == (int)Game.ExtrasModifier.three_extras_cage_level))
		{
			return false;
		}
		// Storing the partner here is the side effect the rest of the swap depends on.
		this._scrTmpSwapped = this._scrGameObj[_iX, _iY];
		return true;
	}

	/// <summary>
	/// Used both to start a swap and to reverse it, with the same two jewels. Each jewel is told to
	/// move to the other's position, and the grids are swapped last.
	/// </summary>
	public void switchBalloons(bool _bSwapBack = true)
	{
		this._swapEffect[0].transform.position = new Vector3(this._scrTmpSwapped.transform.position.x, this._scrTmpSwapped.transform.position.y, -2f);
		this._swapEffect[1].transform.position = new Vector3(this._scrTmpSelected.transform.position.x, this._scrTmpSelected.transform.position.y, -2f);
		this._scrTmpSelected.swapProperty(this._scrTmpSwapped.transform.position);
		this._scrTmpSwapped.swapProperty(this._scrTmpSelected.transform.position);
		this._scrTmpSelected.startSwap(_bSwapBack);
		this._scrTmpSwapped.startSwap(_bSwapBack);
		this._swapEffect[0].Play();
		this._swapEffect[1].Play();
		// After this, _iX/_iY of each jewel name its new cell; destroyGroupedGameObject uses those
		// coordinates to find matches.
		this.ChangeSwapMatrix(this._scrTmpSelected._iX, this._scrTmpSelected._iY, this._scrTmpSwapped._iX, this._scrTmpSwapped._iY);
	}

	/// <summary>
	/// Exchanges both grid entries and rewrites the coordinates. Swapping (2,3) with (3,3) leaves
	/// the jewel that was at (2,3) at (3,3) with _iX = 3.
	/// </summary>
	public void ChangeSwapMatrix(int _iX1, int _iY1, int _iX2, int _iY2)
	{
		GameObject _goTmp = this._goGameObjs[_iX1, _iY1];
		this._goGameObjs[_iX1, _iY1] = this._goGameObjs[_iX2, _iY2];
		this._goGameObjs[_iX2, _iY2] = _goTmp;
		Jewel jewel = this._scrGameObj[_iX1, _iY1];
		this._scrGameObj[_iX1, _iY1] = this._scrGameObj[_iX2, _iY2];
		this._scrGameObj[_iX2, _iY2] = jewel;
		this._scrGameObj[_iX2, _iY2]._iX = _iX2;
		this._scrGameObj[_iX2, _iY2]._iY = _iY2;
		this._scrGameObj[_iX1, _iY1]._iX = _iX1;
		this._scrGameObj[_iX1, _iY1]._iY = _iY1;
	}

	/// <summary>
	/// Moves one entry in one direction. The source cell keeps the same reference, so only a full
	/// set of moves from the caller leaves each jewel in a single cell.
	/// </summary>
	public void changeReshuffleMatrix(int _iX, int _iY, int _iX2, int _iY2)
	{
		this._goGameObjs[_iX2, _iY2] = this._goGameObjs[_iX, _iY];
		this._scrGameObj[_iX2, _iY2] = this._scrGameObj[_iX, _iY];
		this._scrGameObj[_iX2, _iY2]._iX = _iX2;
		this._scrGameObj[_iX2, _iY2]._iY = _iY2;
	}

	/// <summary>
	/// Collects every consecutive same-coloured jewel on all four sides. It returns true for even a
	/// single matching neighbour, which is what the colour picks need to avoid pairs.
	/// </summary>
	private bool testGroupObject(ArrayList _alTestGroup, int _iX, int _iY, int _iType)
	{
		this._alJewelVertical.Clear();
		this._alJewelHorizontal.Clear();
		this.testOnLeft(this._alJewelHorizontal, _iX, _iY, _iType, false);
		this.testOnRight(this._alJewelHorizontal, _iX, _iY, _iType, false);
		this.testOnUp(this._alJewelVertical, _iX, _iY, _iType, false);
		this.testOnDown(this._alJewelVertical, _iX, _iY, _iType, false);
		_alTestGroup.AddRange(this._alJewelHorizontal);
		_alTestGroup.AddRange(this._alJewelVertical);
		return _alTestGroup.Count > this._confGame._iStartValue;
	}

	/// <summary>
	/// Classifies a match at one cell from its arm lengths, which exclude the cell itself. Five or
	/// more in a line gives bomb code 3. Two or more on both axes gives code 1. Four in a row gives
	/// code 7 and four in a column code 2. Exactly three in a line gives a plain removal. The
	/// return value reflects the whole queue, including jewels queued before this call.
	/// </summary>
	private bool finalGroupObject(ArrayList _alTestGroup, int _iX, int _iY, int _iType, bool _bCheckDuplicates = false, bool _bIncMultiplicator = false)
	{
		this._alJewelVertical.Clear();
		this._alJewelHorizontal.Clear();
		int _iLeft = this.testOnLeft(this._alJewelHorizontal, _iX, _iY, _iType, _bCheckDuplicates);
		int _iRight = this.testOnRight(this._alJewelHorizontal, _iX, _iY, _iType, _bCheckDuplicates);
		int _iUp = this.testOnUp(this._alJewelVertical, _iX, _iY, _iType, _bCheckDuplicates);
		int _iDown = this.testOnDown(this._alJewelVertical, _iX, _iY, _iType, _bCheckDuplicates);
		// Example: left 2 and right 2 is five in a row, so the centre becomes a spectrum bomb and
		// the four others are queued.
		if (_iLeft + _iRight >= 4 || _iUp + _iDown >= 4)
		{
			this._alJewelToDestroy.AddRange(this._alJewelVertical);
			this._alJewelToDestroy.AddRange(this._alJewelHorizontal);
			this._alJewelToDestroy.Remove(this._scrGameObj[_iX, _iY]);
			this.comboBomb(this._scrGameObj[_iX, _iY], 3);
			return this._alJewelToDestroy.Count > this._confGame._iStartValue;
		}
		// L and T shapes. For left 1, right 1 and up 2, both sums reach 2, so the centre becomes a
		// cross bomb and the three others are queued.
		if (_iLeft + _iRight >= 2 && _iUp + _iDown >= 2)
		{
			this._alJewelToDestroy.AddRange(this._alJewelVertical);
			this._alJewelToDestroy.AddRange(this._alJewelHorizontal);
			this._alJewelToDestroy.Remove(this._scrGameObj[_iX, _iY]);
			this._scrGameObj[_iX, _iY]._bIsProtected = true;
			this.comboBomb(this._scrGameObj[_iX, _iY], 1);
			return this._alJewelToDestroy.Count > 0;
		}
		// Four in a row (left 1, right 2, for example). The vertical arm is dropped, and the
		// centre becomes a vertical bomb.
		if (_iLeft + _iRight >= 3)
		{
			this._alJewelVertical.Clear();
			this._alJewelToDestroy.AddRange(this._alJewelVertical);
			this._alJewelToDestroy.AddRange(this._alJewelHorizontal);
			this._alJewelToDestroy.Remove(this._scrGameObj[_iX, _iY]);
			this._scrGameObj[_iX, _iY]._bIsProtected = true;
			this.comboBomb(this._scrGameObj[_iX, _iY], 7);
			this.editJewelMultiplicator(this._alJewelToDestroy);
			return this._alJewelToDestroy.Count > 0;
		}
		// Four in a column, with the horizontal arm dropped, gives a horizontal bomb.
		if (_iUp + _iDown >= 3)
		{
			this._alJewelHorizontal.Clear();
			this._alJewelToDestroy.AddRange(this._alJewelVertical);
			this._alJewelToDestroy.AddRange(this._alJewelHorizontal);
			this._alJewelToDestroy.Remove(this._scrGameObj[_iX, _iY]);
			this._scrGameObj[_iX, _iY]._bIsProtected = true;
			this.comboBomb(this._scrGameObj[_iX, _iY], 2);
			this.editJewelMultiplicator(this._alJewelToDestroy);
			return this._alJewelToDestroy.Count > 0;
		}
		if (_iUp == 1 && _iDown == 1 && _iRight == 1 && _iLeft == 1)
		{
			this._alJewelToDestroy.AddRange(this._alJewelVertical);
			this._alJewelToDestroy.AddRange(this._alJewelHorizontal);
			this._alJewelToDestroy.Remove(this._scrGameObj[_iX, _iY]);
			this._scrGameObj[_iX, _iY]._bIsProtected = true;
			this.comboBomb(this._scrGameObj[_iX, _iY], 1);
			this.editJewelMultiplicator(this._alJewelToDestroy);
			return this._alJewelToDestroy.Count > 0;
		}
		// Exactly three in a row: the centre is added, so all three are queued and no bomb forms.
		if (_iLeft + _iRight == 2)
		{
			this._alJewelVertical.Clear();
			this._alJewelHorizontal.Add(this._scrGameObj[_iX, _iY]);
			this._alJewelToDestroy.AddRange(this._alJewelHorizontal);
			return this._alJewelToDestroy.Count > 0;
		}
		if (_iUp + _iDown == 2)
		{
			this._alJewelHorizontal.Clear();
			this._alJewelVertical.Add(this._scrGameObj[_iX, _iY]);
			this._alJewelToDestroy.AddRange(this._alJewelVertical);
			return this._alJewelToDestroy.Count > 0;
		}
		// No match adds nothing, but a queue already holding earlier jewels still returns true.
		this._alJewelVertical.Clear();
		this._alJewelHorizontal.Clear();
		this._alJewelToDestroy.AddRange(this._alJewelHorizontal);
		this._alJewelToDestroy.AddRange(this._alJewelVertical);
		return this._alJewelToDestroy.Count >= 1;
	}

	/// <summary>
	/// Turns the jewel at a match centre into the bomb with the new code, and protects it from this
	/// round's removal. A centre that is already a cross or line bomb fires first and takes the new
	/// code afterwards. A fairy centre is scored and counted as an escape, then becomes the new
	/// bomb. A spectrum centre keeps its spectrum bonus.
	/// </summary>
	private void comboBomb(Jewel _tmpJewel, int _iBonus)
	{
		this._bGlobalProtection = true;
		if (_tmpJewel._iBonus == (int)Game.BonusModifier.cross_bomb_bonus)
		{
			this.transformBombClassicExplosion(_tmpJewel._iX, _tmpJewel._iY, _iBonus, true);
		}
		else if (_tmpJewel._iBonus == (int)Game.BonusModifier.vertical_bomb_bonus)
		{
			this.transformBombVerticalExplosion(_tmpJewel._iX, _tmpJewel._iY, _iBonus, true);
		}
		else if (_tmpJewel._iBonus == (int)Game.BonusModifier.horizontal_bomb_bonus)
		{
			this.transformBombHorizontalExplosion(_tmpJewel._iX, _tmpJewel._iY, _iBonus, true);
		}
		else if (_tmpJewel._iBonus == (int)Game.BonusModifier.fairy_bonus)
		{
			// Fairy centre: escape score and count, plus an explosion; then it becomes a bomb only
			// for codes 1, 7, 2 and 3.
			this._scrSceneGame.incScore(this._scoreSystem._iScoreEscape);
			this._scrSceneGame.updateEscapeCount(this._confGame._iDefIntVal);
			this._scrGameObjExplosion[_tmpJewel._iX, _tmpJewel._iY].playExplosion(JewelExplosion.ExplosionType.classic, this._scrGameObj[_tmpJewel._iX, _tmpJewel._iY]._iType, true, this._scoreSystem._iScoreEscape, _tmpJewel._iX % 2 == 0, true);
			if (_iBonus == (int)Game.BonusModifier.cross_bomb_bonus)
			{
				_tmpJewel._iBonus = (int)Game.BonusModifier.normal;
				_tmpJewel.setBombByBonus((int)Game.BonusModifier.cross_bomb_bonus, false);
			}
			else if (_iBonus == (int)Game.BonusModifier.vertical_bomb_bonus)
			{
				_tmpJewel._iBonus = (int)Game.BonusModifier.normal;
				_tmpJewel.setBombByBonus((int)Game.BonusModifier.vertical_bomb_bonus, false);
			}
			else if (_iBonus == (int)Game.BonusModifier.horizontal_bomb_bonus)
			{
				_tmpJewel._iBonus = (int)Game.BonusModifier.normal;
				_tmpJewel.setBombByBonus((int)Game.BonusModifier.horizontal_bomb_bonus, false);
			}
			else if (_iBonus == (int)Game.BonusModifier.spectrum_cross_bomb_bonus)
			{
				_tmpJewel._iBonus = (int)Game.BonusModifier.normal;
				_tmpJewel.setBombByBonus((int)Game.BonusModifier.spectrum_cross_bomb_bonus, false);
			}
			_tmpJewel._bIsProtected = true;
			return;
		}
		else if (_tmpJewel._iBonus != (int)Game.BonusModifier.spectrum_cross_bomb_bonus)
		{
			// Any other centre takes the new code directly, unless it already holds a spectrum
			// bomb.
			_tmpJewel.setBombByBonus(_iBonus, false);
		}
		_tmpJewel._bIsProtected = true;
		// In block mode the block under the new bomb is cleared here, since the jewel itself isn't
		// destroyed this round.
		if (this._scrSceneGame.IsModeBlock() && this._scrGameTile[_tmpJewel._iX, _tmpJewel._iY] != null)
		{
			this._scrGameTile[_tmpJewel._iX, _tmpJewel._iY].destroyBlock();
		}
		this.checkAroundBox(_tmpJewel._iX, _tmpJewel._iY);
	}

	private void editJewelMultiplicator(ArrayList _alJewelEdit)
	{
		for (int i = this._confGame._iStartValue; i < _alJewelEdit.Count; i++)
		{
			(_alJewelEdit[i] as Jewel).incMultiplicator(0);
		}
	}

	/// <summary>
	/// Full-board cascade scan, column by column from the top row down, skipping caged and roped
	/// jewels. A jewel already in the current group or the combo list is only tested as the
	/// crossing of an L or T, which forms a cross bomb. Any other jewel goes through
	/// finalGroupObject. Groups of three or more join the combo list with the current multiplier.
	/// New bombs are then removed from that list, and eliminateDuplicates makes it the new queue.
	/// </summary>
	private void checkForCombo()
	{
		ArrayList _alComboJewels = new ArrayList();
		ArrayList _alNewBombs = new ArrayList();
		this._alBombTest.Clear();
		_alNewBombs.Clear();
		for (int i = this._confGame._iStartValue; i < this._confLevel._iTOTAL_COLS; i++)
		{
			for (int j = this._confLevel._iTOTAL_ROWS - 1; j >= this._confGame._iStartValue; j--)
			{
				if (!(this._scrGameObj[i, j] == null))
				{
					if (this._scrGameObj[i, j].isEnable())
					{
						if (!this.IsBonusOrExtra(i, j))
						{
							if (this.isJewelOnGroup(this._scrGameObj[i, j]))
							{
								if (!this._alBombTest.Contains(this._scrGameObj[i, j]))
								{
									ArrayList _alHorizontal = new ArrayList();
									ArrayList _alVertical = new ArrayList();
									int _iLeft = this.testOnLeft(_alHorizontal, i, j, this._scrGameObj[i, j]._iType, false);
									int _iRight = this.testOnRight(_alHorizontal, i, j, this._scrGameObj[i, j]._iType, false);
									int _iUp = this.testOnUp(_alVertical, i, j, this._scrGameObj[i, j]._iType, false);
									int _iDown = this.testOnDown(_alVertical, i, j, this._scrGameObj[i, j]._iType, false);
									if (_iLeft + _iRight >= 2 && _iUp + _iDown >= 2)
									{
										this._alBombTest.AddRange(_alHorizontal);
										this._alBombTest.AddRange(_alVertical);
										this._alJewelToDestroy.Remove(this._scrGameObj[i, j]);
										this._scrGameObj[i, j]._bIsProtected = true;
										this.comboBomb(this._scrGameObj[i, j], 1);
										_alNewBombs.Add(this._scrGameObj[i, j]);
									}
									else if (_iUp == 1 && _iDown == 1 && _iRight == 1 && _iLeft == 1)
									{
										this._alBombTest.AddRange(_alHorizontal);
										this._alBombTest.AddRange(_alVertical);
										this._alJewelToDestroy.Remove(this._scrGameObj[i, j]);
										this._scrGameObj[i, j]._bIsProtected = true;
										this.comboBomb(this._scrGameObj[i, j], 1);
										_alNewBombs.Add(this._scrGameObj[i, j]);
									}
								}
							}
							else
							{
								// The queue is cleared before each fresh test, so it holds only
								// the previous group; _alComboJewels keeps the running total.
								this._alJewelToDestroy.Clear();
								this._alJewelTestGroup.Clear();
								if (this.isJewelOnComboGroup(_alComboJewels, this._scrGameObj[i, j]))
								{
									if (!this._alBombTest.Contains(this._scrGameObj[i, j]))
									{
										ArrayList _alHorizontal = new ArrayList();
										ArrayList _alVertical = new ArrayList();
										int _iLeft = this.testOnLeft(_alHorizontal, i, j, this._scrGameObj[i, j]._iType, false);
										int _iRight = this.testOnRight(_alHorizontal, i, j, this._scrGameObj[i, j]._iType, false);
										int _iUp = this.testOnUp(_alVertical, i, j, this._scrGameObj[i, j]._iType, false);
										int _iDown = this.testOnDown(_alVertical, i, j, this._scrGameObj[i, j]._iType, false);
										if (_iLeft + _iRight >= 2 && _iUp + _iDown >= 2)
										{
											this._alBombTest.AddRange(_alHorizontal);
											this._alBombTest.AddRange(_alVertical);
											this._alJewelToDestroy.Remove(this._scrGameObj[i, j]);
											this._scrGameObj[i, j]._bIsProtected = true;
											this.comboBomb(this._scrGameObj[i, j], 1);
											_alNewBombs.Add(this._scrGameObj[i, j]);
										}
										else if (_iUp == 1 && _iDown == 1 && _iRight == 1 && _iLeft == 1)
										{
											this._alBombTest.AddRange(_alHorizontal);
											this._alBombTest.AddRange(_alVertical);
											this._alJewelToDestroy.Remove(this._scrGameObj[i, j]);
											this._scrGameObj[i, j]._bIsProtected = true;
											this.comboBomb(this._scrGameObj[i, j], 1);
											_alNewBombs.Add(this._scrGameObj[i, j]);
										}
									}
								}
								else
								{
									this.finalGroupObject(this._alJewelTestGroup, i, j, this._scrGameObj[i, j]._iType, true, true);
									// Centres that became bombs are removed from the queue, so an
									// L of five queues four and still passes.
									if (this._alJewelToDestroy.Count >= 3)
									{
										_alComboJewels.AddRange(this._alJewelToDestroy);
										this._scrMessageController.updateCounter();
										// Each group gets the current multiplier, which then grows
										// by one. After a swap whose first group took 1, the first
										// cascade group gets 2 and the next 3.
										for (int k = this._confGame._iStartValue; k < this._alJewelToDestroy.Count; k++)
										{
											(this._alJewelToDestroy[k] as Jewel).setMultiplicator(this._iGlobalMultiplicator);
										}
										if (this._alJewelToDestroy.Count > 0)
										{
											this._iGlobalMultiplicator++;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Takes out jewels that became bombs in this scan. After a removal the index steps back,
		// so the entry that slid into the slot is also checked.
		for (int l = this._confGame._iStartValue; l < _alComboJewels.Count; l++)
		{
			if (_alNewBombs.Contains(_alComboJewels[l] as Jewel))
			{
				Jewel jewel = _alComboJewels[l] as Jewel;
				_alComboJewels.Remove(jewel);
				this._alJewelToDestroy.Remove(jewel);
				l--;
			}
		}
		// Hands over the combo list, which now replaces the queue.
		this.eliminateDuplicates(_alComboJewels);
	}

	/// <summary>
	/// Keeps the first copy of each entry and drops nulls, then replaces the queue with the result.
	/// Protection and the cascade request stay on only while something was queued, so an empty scan
	/// ends the cascade.
	/// </summary>
	private void eliminateDuplicates(ArrayList _alNeedEdit)
	{
		ArrayList _alDistinct = new ArrayList();
		foreach (object _oJewel in _alNeedEdit)
		{
			if (!_alDistinct.Contains(_oJewel))
			{
				if (_oJewel != null)
				{
					_alDistinct.Add(_oJewel);
				}
			}
		}
		this._alJewelToDestroy.Clear();
		this._alJewelToDestroy.AddRange(_alDistinct);
		this.setCheckCombo(false);
		if (this._alJewelToDestroy.Count > 0)
		{
			this._bGlobalProtection = true;
		}
		else
		{
			this._bGlobalProtection = false;
		}
		// Overrides the setCheckCombo(false) above whenever jewels were queued.
		this._bCheckForCombo = (this._alJewelToDestroy.Count > 0);
	}

	/// <summary>
	/// True when the jewel is in the removal queue. An empty queue returns false because the loop
	/// body never runs.
	/// </summary>
	private bool isJewelOnGroup(Jewel _scrTmpJewel)
	{
		for (int i = this._confGame._iStartValue; i < this._alJewelToDestroy.Count; i++)
		{
			if (this._alJewelToDestroy.Contains(_scrTmpJewel))
			{
				return true;
			}
		}
		return false;
	}

	private bool isJewelOnComboGroup(ArrayList _alTargetGroup, Jewel _scrTmpJewel)
	{
		for (int i = this._confGame._iStartValue; i < _alTargetGroup.Count; i++)
		{
			if (_alTargetGroup.Contains(_scrTmpJewel))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Resolves the swap stored in _scrTmpSelected and _scrTmpSwapped. Without a pending pair it
	/// returns false at once. Each handled outcome clears the pair, so a swap is resolved only
	/// once. It then spends the extra-move booster or a move, and in escape mode requests the rise
	/// and a new escaper. The checks run in order: two spectrum bombs, one spectrum bomb, two
	/// bonuses, then plain matching at both cells.
	/// </summary>
	private bool destroyGroupedGameObject(Jewel _jSelected, Jewel _jSwaped)
	{
		if (_jSelected == null)
		{
			return false;
		}
		if (_jSwaped == null)
		{
			return false;
		}
		// Two spectrum bombs: both bonuses are cleared and bombDoubleSpectrum sends a fireball to
		// every destroyable jewel.
		if ((_jSelected._iBonus == (int)Game.BonusModifier.spectrum_cross_bomb_bonus) && (_jSwaped._iBonus == (int)Game.BonusModifier.spectrum_cross_bomb_bonus))
		{
			_jSelected._iBonus = (int)Game.BonusModifier.normal;
			_jSwaped._iBonus = (int)Game.BonusModifier.normal;
			bombDoubleSpectrum(_jSelected._iX, _jSelected._iY);
			if (this._bBonusMove)
			{
				this._scrSceneGame._components._goBonusMoveSelector.SetActive(false);
				this._scrSceneGame._components._goBonusMovePS.SetActive(false);
				this._bBonusMove = false;
				this.resetAutohint();
			}
			else
			{
				this._scrSceneGame.updateMoves();
			}
			if (this._scrSceneGame.IsModeEscape())
			{
				this._bEnableRiseAdd = true;
				this._bEnableRise = true;
			}
			this._scrTmpSelected = null;
			this._scrTmpSwapped = null;
			return false;
		}
		// One spectrum bomb fires at its partner's colour and passes the partner's bonus on to the
		// fireballs.
		if ((_jSelected._iBonus == (int)Game.BonusModifier.spectrum_cross_bomb_bonus) || (_jSwaped._iBonus == (int)Game.BonusModifier.spectrum_cross_bomb_bonus))
		{
			if (_jSelected._iBonus == (int)Game.BonusModifier.spectrum_cross_bomb_bonus)
			{
				// A spectrum bomb swapped with a downfall jewel skips this branch and falls
				// through to plain matching.
				if (_jSwaped._iBonus != (int)Game.BonusModifier.downfall_bonus)
				{
					_jSelected._iBonus = (int)Game.BonusModifier.normal;
					bombSpectrumExplosion(_jSelected._iX, _jSelected._iY, _jSwaped._iType, _jSwaped._iBonus);
					if (this._bBonusMove)
					{
						this._scrSceneGame._components._goBonusMoveSelector.SetActive(false);
						this._scrSceneGame._components._goBonusMovePS.SetActive(false);
						this._bBonusMove = false;
						this.resetAutohint();
					}
					else
					{
						this._scrSceneGame.updateMoves();
					}
					if (this._scrSceneGame.IsModeEscape())
					{
						this._bEnableRiseAdd = true;
						this._bEnableRise = true;
					}
					this._scrTmpSelected = null;
					this._scrTmpSwapped = null;
					return false;
				}
			}
			else if ((_jSwaped._iBonus == (int)Game.BonusModifier.spectrum_cross_bomb_bonus) && (_jSelected._iBonus != (int)Game.BonusModifier.downfall_bonus))
			{
				_jSwaped._iBonus = (int)Game.BonusModifier.normal;
				this.bombSpectrumExplosion(_jSwaped._iX, _jSwaped._iY, _jSelected._iType, _jSelected._iBonus);
				if (this._bBonusMove)
				{
					this._scrSceneGame._components._goBonusMoveSelector.SetActive(false);
					this._scrSceneGame._components._goBonusMovePS.SetActive(false);
					this._bBonusMove = false;
					this.resetAutohint();
				}
				else
				{
					this._scrSceneGame.updateMoves();
				}
				if (this._scrSceneGame.IsModeEscape())
				{
					this._bEnableRiseAdd = true;
					this._bEnableRise = true;
				}
				this._scrTmpSelected = null;
				this._scrTmpSwapped = null;
				return false;
			}
		}
		// Both jewels carry a bonus and neither is downfall. Pairs that prepareBonusCombination
		// doesn't handle, such as a cage and a bomb, return false there and go on to plain
		// matching.
		if (((_jSelected._iBonus != (int)Game.BonusModifier.normal) && (_jSwaped._iBonus != (int)Game.BonusModifier.normal)) && ((_jSelected._iBonus != (int)Game.BonusModifier.downfall_bonus) && (_jSwaped._iBonus != (int)Game.BonusModifier.downfall_bonus)) && this.prepareBonusCombination(_jSelected, _jSwaped))
		{
			if (this._bBonusMove)
			{
				this._scrSceneGame._components._goBonusMoveSelector.SetActive(false);
				this._scrSceneGame._components._goBonusMovePS.SetActive(false);
				this._bBonusMove = false;
				this.resetAutohint();
			}
			else
			{
				this._scrSceneGame.updateMoves();
			}
			if (this._scrSceneGame.IsModeEscape())
			{
				this._bEnableRiseAdd = true;
				this._bEnableRise = true;
			}
			this._scrTmpSelected = null;
			this._scrTmpSwapped = null;
			return false;
		}
		ArrayList _alSelectedGroup = new ArrayList();
		ArrayList _alSwappedGroup = new ArrayList();
		// Cleared, so the results below count only this swap.
		this._alJewelToDestroy.Clear();
		this._ePlayState = Game.GameplayState._eGroup;
		bool _bSelectedMatched = this.finalGroupObject(_alSelectedGroup, _jSelected._iX, _jSelected._iY, _jSelected._iType, false, false);
		// The multiplier restarts at 1 for each swap; the selected cell's group gets 1 and the
		// counter moves to 2.
		this._iGlobalMultiplicator = 1;
		if (_bSelectedMatched)
		{
			for (int i = this._confGame._iStartValue; i < this._alJewelToDestroy.Count; i++)
			{
				(this._alJewelToDestroy[i] as Jewel).setMultiplicator(this._iGlobalMultiplicator);
			}
			this._iGlobalMultiplicator++;
		}
		// The selected cell is matched first; the swapped cell's result also reflects what the
		// first call queued.
		bool _bSwappedMatched = this.finalGroupObject(_alSwappedGroup, _jSwaped._iX, _jSwaped._iY, _jSwaped._iType, _bSelectedMatched, false);
		if (_bSwappedMatched)
		{
			bool _bNewInGroup = false;
			// Jewels still reporting multiplicator 0 were not set by the first group. When both
			// cells matched they get 2 and the counter moves to 3; when only the swapped cell
			// matched they get 1.
			for (int j = this._confGame._iStartValue; j < this._alJewelToDestroy.Count; j++)
			{
				Jewel jewel = this._alJewelToDestroy[j] as Jewel;
				if (jewel.getMultiplicator() == 0)
				{
					_bNewInGroup = true;
					if (!_bSelectedMatched)
					{
						jewel.setMultiplicator(this._iGlobalMultiplicator);
					}
					else
					{
						jewel.setMultiplicator(2);
					}
				}
			}
			if (_bNewInGroup)
			{
				this._iGlobalMultiplicator++;
			}
		}
		// No match: the pair is swapped back by calling switchBalloons again, with the swap-back
		// sound. With the extra-move booster armed, the jewels stay swapped and the booster is
		// spent instead.
		if (!_bSelectedMatched && !_bSwappedMatched)
		{
			this._ePlayState = Game.GameplayState._eSwapback;
			if (this._bBonusMove)
			{
				this._scrSceneGame._components._goBonusMoveSelector.SetActive(false);
				this._scrSceneGame._components._goBonusMovePS.SetActive(false);
				this._bBonusMove = false;
				this.resetAutohint();
			}
			else
			{
				this.switchBalloons(true);
				this.playSound(this._acSwapBack);
			}
			this._scrTmpSelected = null;
			this._scrTmpSwapped = null;
			return false;
		}
		if (_bSelectedMatched || _bSwappedMatched)
		{
			if (this._bBonusMove)
			{
				this._scrSceneGame._components._goBonusMoveSelector.SetActive(false);
				this._scrSceneGame._components._goBonusMovePS.SetActive(false);
				this._bBonusMove = false;
				this.resetAutohint();
			}
			else
			{
				this._scrSceneGame.updateMoves();
			}
			if (this._scrSceneGame.IsModeEscape())
			{
				this._bEnableRiseAdd = true;
				this._bEnableRise = true;
			}
			this._scrTmpSelected = null;
			this._scrTmpSwapped = null;
			return false;
		}
		this._ePlayState = Game.GameplayState._eDestroy;
		this._scrTmpSelected = null;
		this._scrTmpSwapped = null;
		this._bGlobalProtection = false;
		return true;
	}

	/// <summary>
	/// Fires the effect for two swapped bombs and returns true when the pair is one it handles.
	/// Cross with cross gives a 5x5 blast. Any two line bombs give a full row and column. Cross
	/// with horizontal gives three rows, and cross with vertical three columns. Every other pair
	/// returns false.
	/// </summary>
	private bool prepareBonusCombination(Jewel _jSelected, Jewel _jSwaped)
	{
		if (_jSelected._iBonus == (int)Game.BonusModifier.cross_bomb_bonus && _jSwaped._iBonus == (int)Game.BonusModifier.cross_bomb_bonus)
		{
			this.bombCombClassic2x(_jSelected._iX, _jSelected._iY, _jSwaped._iX, _jSwaped._iY);
			return true;
		}
		// Two line bombs in any mix give a cross blast centred on the selected jewel's new cell.
		if ((_jSelected._iBonus == (int)Game.BonusModifier.vertical_bomb_bonus && _jSwaped._iBonus == (int)Game.BonusModifier.horizontal_bomb_bonus)
			|| (_jSelected._iBonus == (int)Game.BonusModifier.horizontal_bomb_bonus && _jSwaped._iBonus == (int)Game.BonusModifier.vertical_bomb_bonus)
			|| (_jSelected._iBonus == (int)Game.BonusModifier.horizontal_bomb_bonus && _jSwaped._iBonus == (int)Game.BonusModifier.horizontal_bomb_bonus)
			|| (_jSelected._iBonus == (int)Game.BonusModifier.vertical_bomb_bonus && _jSwaped._iBonus == (int)Game.BonusModifier.vertical_bomb_bonus))
		{
			_jSelected._iBonus = (_jSwaped._iBonus = (int)Game.BonusModifier.normal);
			this.bombCrossExplosion(_jSelected._iX, _jSelected._iY, true);
			return true;
		}
		if ((_jSelected._iBonus == (int)Game.BonusModifier.cross_bomb_bonus && _jSwaped._iBonus == (int)Game.BonusModifier.horizontal_bomb_bonus)
			|| (_jSelected._iBonus == (int)Game.BonusModifier.horizontal_bomb_bonus && _jSwaped._iBonus == (int)Game.BonusModifier.cross_bomb_bonus))
		{
			this.bombMultiRow(_jSelected._iX, _jSelected._iY, _jSwaped._iX, _jSwaped._iY);
			return true;
		}
		if ((_jSelected._iBonus == (int)Game.BonusModifier.cross_bomb_bonus && _jSwaped._iBonus == (int)Game.BonusModifier.vertical_bomb_bonus)
			|| (_jSelected._iBonus == (int)Game.BonusModifier.vertical_bomb_bonus && _jSwaped._iBonus == (int)Game.BonusModifier.cross_bomb_bonus))
		{
			this.bombMultiCol(_jSelected._iX, _jSelected._iY, _jSwaped._iX, _jSwaped._iY);
			return true;
		}
		if (_jSelected._iBonus == (int)Game.BonusModifier.spectrum_cross_bomb_bonus && _jSwaped._iBonus == (int)Game.BonusModifier.spectrum_cross_bomb_bonus)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Counts down the hint delay. While no hint is stored, it asks HintController for a move;
	/// finding none twice in a row on an idle board starts a reshuffle. When the delay runs out the
	/// stored hint plays once. The return value is true in every case.
	/// </summary>
	private bool updateAutohint()
	{
		if (this._fTimeToShowHint > 0f)
		{
			if (this._alJewelHintArray.Count == 0)
			{
				if (!this.isPossibleAutohint())
				{
					if (this.IsMovingSomeJewel() || this.IsWaitingSomeJewel() || this.IsRuningExplosion())
					{
						this.reshuffleReady = false;
					}
					if (this.reshuffleReady && !this.IsMovingSomeJewel() && !this.IsWaitingSomeJewel() && !this.IsRuningExplosion())
					{
						this.playReshuffle();
						this.resetAutohint();
					}
					this.reshuffleReady = true;
				}
				else
				{
					this.reshuffleReady = false;
				}
			}
			this._fTimeToShowHint -= Time.deltaTime;
		}
		else if (this._fTimeToShowHint != -100f)
		{
			// -100 marks a hint already shown, so it doesn't replay every frame until
			// resetAutohint restarts the timer.
			this.playAutohint();
			this._fTimeToShowHint = -100f;
		}
		return true;
	}

	private void playAutohint()
	{
		for (int i = this._confGame._iStartValue; i < this._alJewelHintArray.Count; i++)
		{
			(this._alJewelHintArray[i] as Jewel).playAutohint();
		}
	}

	/// <summary>
	/// Appends the HintController's combination to the hint list; an empty result means no move
	/// exists on the board.
	/// </summary>
	private bool isPossibleAutohint()
	{
		this._alJewelHintArray.AddRange(this._scrHintController.getHintConmbination());
		return this._alJewelHintArray.Count > 0;
	}

	/// <summary>
	/// Restores the touchdown animation on any hinted jewels, then empties the list and restarts
	/// the delay. It is called after almost every board change, so a hint never points at cells
	/// that have since changed.
	/// </summary>
	public void resetAutohint()
	{
		for (int i = this._confGame._iStartValue; i < this._alJewelHintArray.Count; i++)
		{
			(this._alJewelHintArray[i] as Jewel).playAnimation((this._alJewelHintArray[i] as Jewel)._animations._Touchdown, false);
		}
		this._alJewelHintArray.Clear();
		this._fTimeToShowHint = this._confGame._fHintDelay;
	}

	/// <summary>
	/// Starts a reshuffle only when none is running and the happy moment isn't active. It requests
	/// a cascade scan so matches the reshuffle creates are cleared.
	/// </summary>
	private void playReshuffle()
	{
		if (!this._scrReshuffleController.isProgress())
		{
			if (this._iActualGameState != Game._STATE_HAPPY)
			{
				this._scrMessageController.PlayMessage(MessageController.M_NO_MORE_MOVES);
				this._scrReshuffleController.PlayReshuffle();
				this._bCheckForCombo = true;
			}
		}
	}

	/// <summary>
	/// Walks left one cell per call. It stops at the edge, at a null cell, at a different colour or
	/// at a blocked jewel, and returns the run length excluding the start. With colours A A A B in
	/// columns 0 to 3, testing column 3 as A adds columns 2, 1 and 0 and returns 3.
	/// </summary>
	private int testOnLeft(ArrayList _alTestGroup, int _iX, int _iY, int _iType, bool _bExists = false)
	{
		if (_iX == 0)
		{
			return 0;
		}
		Jewel jewel = this._scrGameObj[_iX - 1, _iY];
		if (!this.test(jewel, _iType))
		{
			return 0;
		}
		if (jewel.IsBlocked())
		{
			return 0;
		}
		_alTestGroup.Add(jewel);
		return 1 + this.testOnLeft(_alTestGroup, _iX - 1, _iY, _iType, false);
	}

	private int testOnRight(ArrayList _alTestGroup, int _iX, int _iY, int _iType, bool _bExists = false)
	{
		if (_iX == this._confLevel._iTOTAL_COLS - 1)
		{
			return 0;
		}
		Jewel jewel = this._scrGameObj[_iX + 1, _iY];
		if (!this.test(jewel, _iType))
		{
			return 0;
		}
		if (jewel.IsBlocked())
		{
			return 0;
		}
		_alTestGroup.Add(jewel);
		return 1 + this.testOnRight(_alTestGroup, _iX + 1, _iY, _iType, false);
	}

	/// <summary>
	/// Walks toward row + 1 until the top row; otherwise the same as testOnLeft.
	/// </summary>
	private int testOnUp(ArrayList _alTestGroup, int _iX, int _iY, int _iType, bool _bExists = false)
	{
		if (_iY == this._confLevel._iTOTAL_ROWS - 1)
		{
			return 0;
		}
		Jewel jewel = this._scrGameObj[_iX, _iY + 1];
		if (!this.test(jewel, _iType))
		{
			return 0;
		}
		if (jewel.IsBlocked())
		{
			return 0;
		}
		_alTestGroup.Add(jewel);
		return 1 + this.testOnUp(_alTestGroup, _iX, _iY + 1, _iType, false);
	}

	private int testOnDown(ArrayList _alTestGroup, int _iX, int _iY, int _iType, bool _bExists = false)
	{
		if (_iY == 0)
		{
			return 0;
		}
		Jewel jewel = this._scrGameObj[_iX, _iY - 1];
		if (!this.test(jewel, _iType))
		{
			return 0;
		}
		if (jewel.IsBlocked())
		{
			return 0;
		}
		_alTestGroup.Add(jewel);
		return 1 + this.testOnDown(_alTestGroup, _iX, _iY - 1, _iType, false);
	}

	/// <summary>
	/// Null cells, such as holes or emptied cells, never match.
	/// </summary>
	private bool test(Jewel _testedJewel, int _iType)
	{
		if (_testedJewel == null)
		{
			return false;
		}
		if (_iType != _testedJewel._iType)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Empties the list it is given, removing each entry as it is processed; the index steps back
	/// after each removal. Count is read again on every step, so jewels that line and spectrum
	/// blasts append during the loop are destroyed in the same call. Plain jewels hit adjacent
	/// cages before they go.
	/// </summary>
	private bool destroyJewels(ArrayList _alJewelToDestroy)
	{
		bool result = false;
		if (_alJewelToDestroy.Count == 0)
		{
			return result;
		}
		for (int i = 0; i < _alJewelToDestroy.Count; i++)
		{
			Jewel jewel = _alJewelToDestroy[i] as Jewel;
			if (jewel == null)
			{
				// A null entry is removed and the same slot is read again.
				_alJewelToDestroy.Remove(jewel);
				i--;
			}
			else
			{
				if (!this.IsBonusOrExtra(jewel._iX, jewel._iY))
				{
					this.checkAroundBox(jewel._iX, jewel._iY);
				}
				this.destroyJewel(jewel._iX, jewel._iY);
				_alJewelToDestroy.Remove(jewel);
				i--;
				result = true;
			}
		}
		this.resetAutohint();
		return result;
	}

	public bool isSpineExpl()
	{
		return spineExpl;
	}

	/// <summary>
	/// Dispatches one removal by bonus. Out-of-range, disabled and protected cells are skipped.
	/// Bombs fire instead of vanishing. A spectrum bomb hit by another blast picks a random colour.
	/// Cages take one hit each.
	/// </summary>
	private void destroyJewel(int _iX, int _iY)
	{
		if (!this.isPossiblePosX(_iX))
		{
			return;
		}
		if (!this.isPossiblePosY(_iY))
		{
			return;
		}
		if (!this._scrGameObj[_iX, _iY].isEnable())
		{
			return;
		}
		if (this._scrGameObj[_iX, _iY].isProtected())
		{
			return;
		}
		switch (this._scrGameObj[_iX, _iY]._iBonus)
		{
		case (int)Game.BonusModifier.normal:
			this.destroyOnlyOne(_iX, _iY);
			break;
		case (int)Game.BonusModifier.cross_bomb_bonus:
			this.bombClassicExplosion(_iX, _iY, -1);
			break;
		case (int)Game.BonusModifier.vertical_bomb_bonus:
			this.bombVerticalExplosion(_iX, _iY);
			break;
		case (int)Game.BonusModifier.horizontal_bomb_bonus:
			this.bombHorizontalExplosion(_iX, _iY);
			break;
		case (int)Game.BonusModifier.spectrum_cross_bomb_bonus:
			this.bombSpectrumExplosion(_iX, _iY, UnityEngine.Random.Range(0, this._confLevel._iTotalColors), (int)Game.BonusModifier.normal);
			break;
		// A downfall jewel without a rope is left alone; it leaves the board only through
		// checkGetDownfall. A roped one goes to destroyOnlyOne and is scored as a cage hit.
		case (int)Game.BonusModifier.downfall_bonus:
			if (_scrGameObj[_iX, _iY]._iExtra > 0)
			{
				this.destroyOnlyOne(_iX, _iY);
			}
			break;
		case (int)Game.BonusModifier.fairy_bonus:
			this.destroyOnlyOne(_iX, _iY);
			break;
		case (int)Game.BonusModifier.cage_bonus:
			this.DestroyBox(_iX, _iY);
			break;
		case (int)Game.BonusModifier.cage_two_level_bonus:
			this.DestroyBox(_iX, _iY);
			break;
		case (int)Game.BonusModifier.cage_three_level_bonus:
			this.DestroyBox(_iX, _iY);
			break;
		}
		this.resetAutohint();
	}

	/// <summary>
	/// Scores and removes one jewel. A plain jewel scores multiplier times _iScoreJewel: a
	/// multiplier of 3 gives 3 x _iScoreJewel. Block mode adds _iScoreBlock when the block beneath
	/// breaks. In escape mode a fairy scores _iScoreEscape and adds to the escape count, even
	/// during the destroy booster. A roped jewel scores _iScoreCage. Jewel.destroyJewel runs in
	/// every path.
	/// </summary>
	private void destroyOnlyOne(int _iX, int _iY)
	{
		if (this._scrGameObj[_iX, _iY]._iExtra == (int)Game.ExtrasModifier.normal && this._scrGameObj[_iX, _iY]._iBonus != (int)Game.BonusModifier.downfall_bonus)
		{
			if (this._scrSceneGame.IsModeBlock())
			{
				if (!destroyAnim)
				{
					if (this._scrGameTile[_iX, _iY] != null && this._scrGameTile[_iX, _iY].destroyBlock())
					{
						this._scrSceneGame.incScore(this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreJewel + this._scoreSystem._iScoreBlock);
						this._scrGameObjExplosion[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.classic, this._scrGameObj[_iX, _iY]._iType, true, this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreJewel + this._scoreSystem._iScoreBlock, _iX % 2 == 0, true);
					}
					else
					{
						this._scrSceneGame.incScore(this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreJewel);
						this._scrGameObjExplosion[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.classic, this._scrGameObj[_iX, _iY]._iType, true, this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreJewel, _iX % 2 == 0, true);
					}
				}
			}
			else if (this._scrSceneGame.IsModeEscape())
			{
				if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.fairy_bonus)
				{
					this._scrSceneGame.incScore(this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreEscape);
					this._scrSceneGame.updateEscapeCount(this._confGame._iDefIntVal);
					this._scrGameObjExplosion[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.classic, this._scrGameObj[_iX, _iY]._iType, true, this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreEscape, _iX % 2 == 0, true);
					this._scrGameObj[_iX, _iY].playAudio(this._scrGameObj[_iX, _iY]._sounds._escaperAudio);
				}
				else if (!destroyAnim)
				{
					this._scrSceneGame.incScore(this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreJewel);
					this._scrGameObjExplosion[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.classic, this._scrGameObj[_iX, _iY]._iType, true, this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreJewel, _iX % 2 == 0, true);
				}
			}
			else if (!destroyAnim)
			{
				this._scrSceneGame.incScore(this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreJewel);
				this._scrGameObjExplosion[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.classic, this._scrGameObj[_iX, _iY]._iType, true, this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreJewel, _iX % 2 == 0, true);
			}
		}
		else if (this._scrGameObj[_iX, _iY]._iExtra > 0)
		{
			// Roped jewels get the downfall-type explosion and a flat cage score, with no
			// multiplier.
			this._scrGameObjExplosion[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.downfall, this._scrGameObj[_iX, _iY]._iType, true, this._scoreSystem._iScoreCage, _iX % 2 == 0, false);
			this._scrSceneGame.incScore(this._scoreSystem._iScoreCage);
		}
		this._scrGameObj[_iX, _iY].destroyJewel();
	}

	/// <summary>
	/// One hit on a caged jewel: a flat box score and an explosion, then the Jewel handles the
	/// level drop.
	/// </summary>
	private void DestroyBox(int _iX, int _iY)
	{
		this._scrGameObjExplosion[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.downfall, this._scrGameObj[_iX, _iY]._iType, true, this._scoreSystem._iScoreBox, _iX % 2 == 0, false);
		this._scrSceneGame.incScore(this._scoreSystem._iScoreBox);
		this._scrGameObj[_iX, _iY].DestroyBox();
	}

	/// <summary>
	/// Queues each caged neighbour of a removed cell, checking only the four orthogonal cells;
	/// diagonals and the cell itself are excluded. Nothing is queued when the centre is itself
	/// caged or blocked. A jewel removed at (4,4) with a cage at (4,5) queues that cage once.
	/// </summary>
	public void checkAroundBox(int _iX, int _iY)
	{
		for (int i = _iX - 1; i < _iX + 2; i++)
		{
			for (int j = _iY - 1; j < _iY + 2; j++)
			{
				if (this.isPossiblePosX(i))
				{
					if (this.isPossiblePosY(j))
					{
						if (this.isPossibleToDestroy(i, j, false))
						{
							if (!this._scrGameObj[i, j]._bIsProtected)
							{
								if (!(i == _iX - 1 && j == _iY - 1))
								{
									if (!(i == _iX + 1 && j == _iY - 1))
									{
										if (!(i == _iX - 1 && j == _iY + 1))
										{
											if (!(i == _iX + 1 && j == _iY + 1))
											{
												if (!(i == _iX && j == _iY))
												{
													// isPossibleToDestroy with false also excludes
													// rope-free downfall and spectrum jewels from being
													// queued here.
													if ((this._scrGameObj[_iX, _iY]._iBonus != (int)Game.BonusModifier.cage_bonus && this._scrGameObj[_iX, _iY]._iBonus != (int)Game.BonusModifier.cage_two_level_bonus && this._scrGameObj[_iX, _iY]._iBonus != (int)Game.BonusModifier.cage_three_level_bonus) && this._scrGameObj[_iX, _iY].IsBlocked() == false)
													{
														if (this._scrGameObj[i, j]._iBonus == (int)Game.BonusModifier.cage_bonus || this._scrGameObj[i, j]._iBonus == (int)Game.BonusModifier.cage_two_level_bonus || this._scrGameObj[i, j]._iBonus == (int)Game.BonusModifier.cage_three_level_bonus)
														{
															if (!this._alJewelToDestroy.Contains(this._scrGameObj[i, j]))
															{
																this._alJewelToDestroy.Add(this._scrGameObj[i, j]);
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	public bool IsClassicBombAnim()
	{
		return classicBombAnim;
	}

	/// <summary>
	/// A rope takes the hit and only loses one level. Otherwise the bonus is cleared at once, so a
	/// later pass can't fire this bomb again, and the blast waits in a coroutine. -1 as the new
	/// code means the bomb jewel itself goes after the blast.
	/// </summary>
	public void bombClassicExplosion(int _iX, int _iY, int _iNewBonus)
	{
		if (this._scrGameObj[_iX, _iY]._iExtra > 0)
		{
			this._scrGameObj[_iX, _iY]._iExtra--;
			this._scrGameObj[_iX, _iY].UpdateRopeObject();
		}
		else
		{
			classicBombAnim = true;
			classicBombExplosion++;
			this._scrGameObj[_iX, _iY]._iBonus = (int)Game.BonusModifier.normal;
			this._scrGameObj[_iX, _iY].ClassicBombScale();
			StartCoroutine(ClassicBombExplosion(_iX, _iY, _iNewBonus));
		}
	}
	
	/// <summary>
	/// Waits until the jewel's jewelClassicBomb animation stops. It then queues every destroyable,
	/// unprotected jewel in a 3x3 square, or 5x5 for the double blast, giving each multiplier 1. A
	/// bomb at (0,0) reaches only (1,0), (0,1) and (1,1). The centre is then queued itself, or
	/// becomes the new bomb code. The last blast to finish clears classicBombAnim.
	/// </summary>
	private IEnumerator ClassicBombExplosion(int _iX, int _iY, int _iNewBonus, bool isDouble = false)
	{
		yield return new WaitWhile(() => _scrGameObj[_iX, _iY].isPlaying("jewelClassicBomb"));

		if (isDouble)
		{
			_scrGameObjExplosion[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.doubleAround, _scrGameObj[_iX, _iY]._iType, true, _scoreSystem._iScoreDoubleAroundComb,
				_iX % 2 == 0, true);
			_scrSceneGame.incScore(_scoreSystem._iScoreDoubleAroundComb);
			// The 5x5 square runs from two cells below to two cells above the centre on each axis.
			for (int i = _iX - 2; i < _iX + 3; i++)
			{
				for (int j = _iY - 2; j < _iY + 3; j++)
				{
					if (isPossiblePosX(i))
					{
						if (isPossiblePosY(j))
						{
							if (isPossibleToDestroy(i, j))
							{
								if (!_scrGameObj[i, j]._bIsProtected)
								{
									if (_scrGameObj[_iX, _iY] != _scrGameObj[i, j])
									{
										_scrGameObj[i, j].setMultiplicator(1);
										_alJewelToDestroy.Add(_scrGameObj[i, j]);
									}
								}
							}
						}
					}
				}
			}
		}
		else
		{
			_scrGameObjExplosion[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.around, _scrGameObj[_iX, _iY]._iType, true, _scrGameObj[_iX, _iY].getMultiplicator() * _scoreSystem._iScoreAround,
				_iX % 2 == 0, true);
			_scrSceneGame.incScore(_scrGameObj[_iX, _iY].getMultiplicator() * _scoreSystem._iScoreAround);
			for (int i = _iX - 1; i < _iX + 2; i++)
			{
				for (int j = _iY - 1; j < _iY + 2; j++)
				{
					if (isPossiblePosX(i))
					{
						if (isPossiblePosY(j))
						{
							if (isPossibleToDestroy(i, j))
							{
								if (!_scrGameObj[i, j]._bIsProtected)
								{
									if (_scrGameObj[_iX, _iY] != _scrGameObj[i, j])
									{
										_scrGameObj[i, j].setMultiplicator(1);
										_alJewelToDestroy.Add(_scrGameObj[i, j]);
									}
								}
							}
						}
					}
				}
			}
		}

		// -1: the bomb jewel is queued too, with its sprite's rotation and scale reset.
		if (_iNewBonus == -1)
		{
			_alJewelToDestroy.Add(_scrGameObj[_iX, _iY]);
			_scrGameObj[_iX, _iY]._components._goSprJewel.transform.eulerAngles = Vector3.zero;
			_scrGameObj[_iX, _iY]._components._goSprJewel.transform.localScale = Vector3.one;
		}
		else
		{
			_scrGameObj[_iX, _iY]._components._goSprJewel.GetComponent<GlowRotation>().SetSpeed(0);
			_scrGameObj[_iX, _iY]._components._goSprJewel.transform.eulerAngles = Vector3.zero;
			_scrGameObj[_iX, _iY]._components._goSprJewel.transform.localScale = Vector3.one;
			_scrGameObj[_iX, _iY]._iBonus = _iNewBonus;
			_scrGameObj[_iX, _iY].setBombByBonus(_iNewBonus, true);
		}
		
		// Only when every running blast has finished does updateGameplay start draining the queue.
		classicBombExplosion--;
		if (classicBombExplosion == 0) classicBombAnim = false;
		_scrGameObj[_iX, _iY].playAudio(_scrGameObj[_iX, _iY]._sounds._bombExplosion[UnityEngine.Random.Range(0, _scrGameObj[_iX, _iY]._sounds._bombExplosion.Length)]);
	}

	/// <summary>
	/// Forwards to bombClassicExplosion; the new code is applied by the coroutine after the blast.
	/// </summary>
	public void transformBombClassicExplosion(int _iX, int _iY, int _iNewBonus, bool _bPlayExplosion = true)
	{
		bombClassicExplosion(_iX, _iY, _iNewBonus);
	}

	/// <summary>
	/// Both bonuses are cleared. Only the first jewel animates, with its sprite at double scale,
	/// and blasts 5x5. The second jewel sits one cell away, inside that square, so it is queued as
	/// a plain jewel unless protected.
	/// </summary>
	public void bombCombClassic2x(int _iX, int _iY, int _iX2, int _iY2)
	{
		classicBombAnim = true;

		this._scrGameObj[_iX, _iY]._iBonus = (int)Game.BonusModifier.normal;
		this._scrGameObj[_iX2, _iY2]._iBonus = (int)Game.BonusModifier.normal;

		classicBombExplosion++;

		this._scrGameObj[_iX, _iY]._components._goSprJewel.GetComponent<tk2dSprite>().scale = new Vector3(2, 2, 1);

		this._scrGameObj[_iX, _iY].ClassicBombScale();
		StartCoroutine(ClassicBombExplosion(_iX, _iY, -1, true));
	}

	/// <summary>
	/// Clears the bonus, then sweeps the whole row and column. All four sweeps start at the bomb's
	/// own cell.
	/// </summary>
	public void bombCrossExplosion(int _iX, int _iY, bool _bPlayExplosion = true)
	{
		this._scrGameObj[_iX, _iY]._iBonus = (int)Game.BonusModifier.normal;
		if (_bPlayExplosion)
		{
			this._scrGameObjExplosion[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.cross, this._scrGameObj[_iX, _iY]._iType, true, this._scoreSystem._iScoreHorVerComb, _iX % 2 == 0, true);
			this._scrSceneGame.incScore(this._scoreSystem._iScoreHorVerComb);
		}
		this._scrGameObj[_iX, _iY].playAudio(this._scrGameObj[_iX, _iY]._sounds._bombExplosion[UnityEngine.Random.Range(0, this._scrGameObj[_iX, _iY]._sounds._bombExplosion.Length)]);
		this.crossRowLeft(_iX, _iY);
		this.crossRowRight(_iX, _iY);
		this.crossColUp(_iX, _iY);
		this.crossColDown(_iX, _iY);
	}

	/// <summary>
	/// A rope absorbs the hit. Otherwise the blast scores multiplier times _iScoreVertical and
	/// queues the whole column, the bomb's own cell included.
	/// </summary>
	public void bombVerticalExplosion(int _iX, int _iY)
	{
		if (this._scrGameObj[_iX, _iY]._iExtra > 0)
		{
			this._scrGameObj[_iX, _iY]._iExtra--;
			this._scrGameObj[_iX, _iY].UpdateRopeObject();
		}
		else
		{
			this._scrGameObj[_iX, _iY]._iBonus = (int)Game.BonusModifier.normal;
			this._scrGameObjExplosion[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.vertical, this._scrGameObj[_iX, _iY]._iType, true, this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreVertical, _iX % 2 == 0, true);
			this._scrSceneGame.incScore(this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreVertical);
			this._scrGameObj[_iX, _iY].playAudio(this._scrGameObj[_iX, _iY]._sounds._bombExplosion[UnityEngine.Random.Range(0, this._scrGameObj[_iX, _iY]._sounds._bombExplosion.Length)]);
			this.crossColUp(_iX, _iY);
			this.crossColDown(_iX, _iY);
		}
	}

	public void bombHorizontalExplosion(int _iX, int _iY)
	{
		if (this._scrGameObj[_iX, _iY]._iExtra > 0)
		{
			this._scrGameObj[_iX, _iY]._iExtra--;
			this._scrGameObj[_iX, _iY].UpdateRopeObject();
		}
		else
		{
			this._scrGameObj[_iX, _iY]._iBonus = (int)Game.BonusModifier.normal;
			this._scrGameObjExplosion[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.horizontal, this._scrGameObj[_iX, _iY]._iType, true, this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreHorizontal, _iX % 2 == 0, true);
			this._scrSceneGame.incScore(this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreHorizontal);
			this._scrGameObj[_iX, _iY].playAudio(this._scrGameObj[_iX, _iY]._sounds._bombExplosion[UnityEngine.Random.Range(0, this._scrGameObj[_iX, _iY]._sounds._bombExplosion.Length)]);
			this.crossRowLeft(_iX, _iY);
			this.crossRowRight(_iX, _iY);
		}
	}

	/// <summary>
	/// Fires the line bomb, then removes every queued copy of the jewel, since the sweeps queue its
	/// own cell. The jewel survives, resets its sprite and takes the new bomb code.
	/// </summary>
	public void transformBombVerticalExplosion(int _iX, int _iY, int _iNewBonus, bool _bPlayExplosion = true)
	{
		this.bombVerticalExplosion(_iX, _iY);
		// Remove takes out one entry per call, and both sweeps may have queued this cell, hence
		// the loop.
		while (this._alJewelToDestroy.Contains(this._scrGameObj[_iX, _iY]))
		{
			this._alJewelToDestroy.Remove(this._scrGameObj[_iX, _iY]);
		}
		this._scrGameObj[_iX, _iY]._components._goSprJewel.GetComponent<GlowRotation>().SetSpeed(0);
		this._scrGameObj[_iX, _iY]._components._goSprJewel.transform.localScale = Vector3.one;
		this._scrGameObj[_iX, _iY]._components._goSprJewel.transform.eulerAngles = Vector3.zero;
		this._scrGameObj[_iX, _iY]._iBonus = _iNewBonus;
		this._scrGameObj[_iX, _iY].setBombByBonus(_iNewBonus, true);
	}

	public void transformBombHorizontalExplosion(int _iX, int _iY, int _iNewBonus, bool _bPlayExplosion = true)
	{
		this.bombHorizontalExplosion(_iX, _iY);
		while (this._alJewelToDestroy.Contains(this._scrGameObj[_iX, _iY]))
		{
			this._alJewelToDestroy.Remove(this._scrGameObj[_iX, _iY]);
		}
		this._scrGameObj[_iX, _iY]._components._goSprJewel.GetComponent<GlowRotation>().SetSpeed(0);
		this._scrGameObj[_iX, _iY]._components._goSprJewel.transform.localScale = Vector3.one;
		this._scrGameObj[_iX, _iY]._components._goSprJewel.transform.eulerAngles = Vector3.zero;
		this._scrGameObj[_iX, _iY]._iBonus = _iNewBonus;
		this._scrGameObj[_iX, _iY].setBombByBonus(_iNewBonus, true);
	}

	/// <summary>
	/// Scans from the bomb's column down to column 0. Holes, protected cells and bombs that
	/// isPossibleToDestroy rejects are skipped without stopping the sweep; each victim gets
	/// multiplier 1. A bomb at column 3 checks 3, 2, 1 and 0.
	/// </summary>
	private void crossRowLeft(int _iX, int _iY)
	{
		for (int i = _iX; i >= 0; i--)
		{
			if (this.isPossiblePosX(i))
			{
				if (this.isPossibleToDestroy(i, _iY, false))
				{
					this._scrGameObj[i, _iY].setMultiplicator(1);
					this._alJewelToDestroy.Add(this._scrGameObj[i, _iY]);
				}
			}
		}
	}

	private void crossRowRight(int _iX, int _iY)
	{
		for (int i = _iX; i < this._confLevel._iTOTAL_COLS; i++)
		{
			if (this.isPossiblePosX(i))
			{
				if (this.isPossibleToDestroy(i, _iY, false))
				{
					this._scrGameObj[i, _iY].setMultiplicator(1);
					this._alJewelToDestroy.Add(this._scrGameObj[i, _iY]);
				}
			}
		}
	}

	/// <summary>
	/// Scans from the bomb's row up to the top row; otherwise the same as crossRowLeft.
	/// </summary>
	private void crossColUp(int _iX, int _iY)
	{
		for (int i = _iY; i < this._confLevel._iTOTAL_ROWS; i++)
		{
			if (this.isPossiblePosY(i))
			{
				if (this.isPossibleToDestroy(_iX, i, false))
				{
					this._scrGameObj[_iX, i].setMultiplicator(1);
					this._alJewelToDestroy.Add(this._scrGameObj[_iX, i]);
				}
			}
		}
	}

	private void crossColDown(int _iX, int _iY)
	{
		for (int i = _iY; i >= 0; i--)
		{
			if (this.isPossiblePosY(i))
			{
				if (this.isPossibleToDestroy(_iX, i, false))
				{
					this._scrGameObj[_iX, i].setMultiplicator(1);
					this._alJewelToDestroy.Add(this._scrGameObj[_iX, i]);
				}
			}
		}
	}

	/// <summary>
	/// A rope absorbs the hit. Otherwise it clears the bonus, shakes the camera, queues itself, and
	/// launches a fireball from the bomb to every destroyable jewel of the chosen colour. Each
	/// fireball carries the bonus passed in, and each target's multiplier is set to _iDefIntVal.
	/// </summary>
	public void bombSpectrumExplosion(int _iX, int _iY, int _iType, int _iBonus)
	{
		if (this._scrGameObj[_iX, _iY]._iExtra > 0)
		{
			this._scrGameObj[_iX, _iY]._iExtra--;
			this._scrGameObj[_iX, _iY].UpdateRopeObject();
		}
		else
		{
			this._scrGameObj[_iX, _iY]._iBonus = (int)Game.BonusModifier.normal;
			if (!camController)
				camController = Camera.main.transform.parent.GetComponent<CameraController>();
			camController.ShakeCamera(1, 3, 3);
			this._scrGameObjExplosion[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.spectrum, this._scrGameObj[_iX, _iY]._iType, true, 0, _iX % 2 == 0, true);
			this._scrGameObj[_iX, _iY].playAudio(this._scrGameObj[_iX, _iY]._sounds._bombExplosion[UnityEngine.Random.Range(0, this._scrGameObj[_iX, _iY]._sounds._bombExplosion.Length)]);
			this.addJewelToDestroy(_iX, _iY);
			// A negative colour picks one at random; callers without a partner pass a random
			// colour already.
			int _iColor = (_iType < 0) ? UnityEngine.Random.Range(0, this._confLevel._iTotalColors) : _iType;
			for (int i = 0; i < this._confLevel._iTOTAL_COLS; i++)
			{
				for (int j = 0; j < this._confLevel._iTOTAL_ROWS; j++)
				{
					if (this.isPossibleToDestroy(i, j, false))
					{
						if (this._scrGameObj[i, j]._iType == _iColor)
						{
							this._scrGameObj[i, j].setMultiplicator(this._confGame._iDefIntVal);
							Vector3 _v3Start = new Vector3(this._scrGameObj[_iX, _iY].transform.position.x, this._scrGameObj[_iX, _iY].transform.position.y, -3f);
							Vector3 _v3End = new Vector3(this._scrGameObj[i, j].transform.position.x, this._scrGameObj[i, j].transform.position.y, -3f);
							// Only fireballs are started here; the targets are not queued in this
							// method.
							this._scrFireballController.PlayFireball(i, j, _iBonus, _v3Start, _v3End);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Sweeps the first jewel's row and the rows above and below it where they exist. Both bonuses
	/// are cleared first, so neither bomb fires again when swept.
	/// </summary>
	public void bombMultiRow(int _iX, int _iY, int _iX2, int _iY2)
	{
		this._scrGameObj[_iX, _iY]._iBonus = (int)Game.BonusModifier.normal;
		this._scrGameObj[_iX2, _iY2]._iBonus = (int)Game.BonusModifier.normal;
		this._scrGameObjExplosion[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.multiHorizontal, this._scrGameObj[_iX, _iY]._iType, true, this._scoreSystem._iScoreAroundComb, _iX % 2 == 0, true);
		this._scrSceneGame.incScore(this._scoreSystem._iScoreAroundComb);
		this.crossRowLeft(_iX, _iY);
		this.crossRowRight(_iX, _iY);
		if (this.isPossiblePosY(_iY - 1))
		{
			this.crossRowLeft(_iX, _iY - 1);
			this.crossRowRight(_iX, _iY - 1);
		}
		if (this.isPossiblePosY(_iY + 1))
		{
			this.crossRowLeft(_iX, _iY + 1);
			this.crossRowRight(_iX, _iY + 1);
		}
	}

	/// <summary>
	/// Sweeps the first jewel's column and the columns on either side where they exist; both
	/// bonuses are cleared first.
	/// </summary>
	public void bombMultiCol(int _iX, int _iY, int _iX2, int _iY2)
	{
		this._scrGameObj[_iX, _iY]._iBonus = (int)Game.BonusModifier.normal;
		this._scrGameObj[_iX2, _iY2]._iBonus = (int)Game.BonusModifier.normal;
		this._scrGameObjExplosion[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.multiVertical, this._scrGameObj[_iX, _iY]._iType, true, this._scoreSystem._iScoreAroundComb, _iX % 2 == 0, true);
		this._scrSceneGame.incScore(this._scoreSystem._iScoreAroundComb);
		this.crossColUp(_iX, _iY);
		this.crossColDown(_iX, _iY);
		if (this.isPossiblePosX(_iX - 1))
		{
			this.crossColUp(_iX - 1, _iY);
			this.crossColDown(_iX - 1, _iY);
		}
		if (this.isPossiblePosX(_iX + 1))
		{
			this.crossColUp(_iX + 1, _iY);
			this.crossColDown(_iX + 1, _iY);
		}
	}

	/// <summary>
	/// Sends a fireball with no bonus to every destroyable jewel on the board.
	/// </summary>
	public void bombDoubleSpectrum(int _iX, int _iY)
	{
		if (!camController)
			camController = Camera.main.transform.parent.GetComponent<CameraController>();
		camController.ShakeCamera(1, 3, 3);
		// Both spectrum bonuses are already normal at this point, so unless protected the two
		// bombs pass isPossibleToDestroy and are targeted too.
		this._scrGameObj[_iX, _iY]._iBonus = (int)Game.BonusModifier.normal;
		for (int i = 0; i < this._confLevel._iTOTAL_COLS; i++)
		{
			for (int j = 0; j < this._confLevel._iTOTAL_ROWS; j++)
			{
				if (this.isPossibleToDestroy(i, j, false))
				{
					this._scrGameObj[i, j].setMultiplicator(this._confGame._iDefIntVal);
					Vector3 _v3Start = new Vector3(this._scrGameObj[_iX, _iY].transform.position.x, this._scrGameObj[_iX, _iY].transform.position.y, -3f);
					Vector3 _v3End = new Vector3(this._scrGameObj[i, j].transform.position.x, this._scrGameObj[i, j].transform.position.y, -3f);
					this._scrFireballController.PlayFireball(i, j, (int)Game.BonusModifier.normal, _v3Start, _v3End);
				}
			}
		}
		this._scrGameObj[_iX, _iY].playAudio(this._scrGameObj[_iX, _iY]._sounds._bombExplosion[UnityEngine.Random.Range(0, this._scrGameObj[_iX, _iY]._sounds._bombExplosion.Length)]);
	}

	/// <summary>
	/// Scans the row at index _iStartValue for an enabled downfall jewel with no rope. It collects
	/// the first one found, scores it, and returns true. One per call lets updateGameplay stop the
	/// frame and look again on the next.
	/// </summary>
	public bool checkGetDownfall()
	{
		if (!this._scrSceneGame.IsModeDownfall())
		{
			return false;
		}
		for (int i = this._confGame._iStartValue; i < this._confLevel._iTOTAL_COLS; i++)
		{
			if (this._scrGameObj[i, this._confGame._iStartValue] != null)
			{
				if (this._scrGameObj[i, this._confGame._iStartValue].isEnable())
				{
					if (this._scrGameObj[i, this._confGame._iStartValue]._iBonus == (int)Game.BonusModifier.downfall_bonus)
					{
						if (this._scrGameObj[i, this._confGame._iStartValue]._iExtra == (int)Game.ExtrasModifier.normal)
						{
							this._scrGameObj[i, this._confGame._iStartValue].isReadyDownfall();
							this._scrGameObj[i, this._confGame._iStartValue].downfallReceiveProperty(this._scrSceneGame._components._goDowngfallTarget.transform.position);
							this._scrGameObj[i, this._confGame._iStartValue].startDownfallRecevive();
							this._scrSceneGame.incScore(this._scoreSystem._iScoreDownFall);
							this._scrGameObjExplosion[i, this._confGame._iStartValue].playExplosion(JewelExplosion.ExplosionType.downfall, 4, true, this._scoreSystem._iScoreDownFall, i % 2 == 0, true);
							this._scrGameObj[i, this._confGame._iStartValue].playAudio(this._scrGameObj[i, this._confGame._iStartValue]._sounds._escaperAudio);
							this.resetAutohint();
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Runs the game-over check first, and does nothing once the happy moment has started or no
	/// moves remain. Otherwise it asks every enabled rope-free jewel to move up, scanning from the
	/// top row down and right to left. The loops start one past the last row and column, and
	/// isPossiblePosX/Y skip those.
	/// </summary>
	private void checkRiseEscaper()
	{
		this.isGameOver();
		if (this._iActualGameState == Game._STATE_HAPPY)
		{
			return;
		}
		if (!this._scrSceneGame.IsPossibleMoves())
		{
			return;
		}
		// The top-down order handles the upper jewels before those below them within the same
		// call.
		for (int i = this._confLevel._iTOTAL_ROWS; i >= this._confGame._iStartValue; i--)
		{
			for (int j = this._confLevel._iTOTAL_COLS; j >= this._confGame._iStartValue; j--)
			{
				if (this.isPossiblePosX(j))
				{
					if (this.isPossiblePosY(i))
					{
						if (this.isPossibleGamePosition(j, i))
						{
							if (!(this._scrGameObj[j, i] == null))
							{
								if (this._scrGameObj[j, i].isEnable())
								{
									if (this._scrGameObj[j, i]._iExtra == (int)Game.ExtrasModifier.normal)
									{
										this._scrGameObj[j, i].swapEscaperUp();
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Collects generators whose jewel is plain and unbound, then turns one jewel, chosen at
	/// random, into a fairy. When none qualifies, nothing is added.
	/// </summary>
	public void checkAddEscaper()
	{
		this._alJewelEscaperTested.Clear();
		for (int i = this._confGame._iStartValue; i < this._alJewelEscapeGeneratorscript.Count; i++)
		{
			EscapeGenerator escapeGenerator = this._alJewelEscapeGeneratorscript[i] as EscapeGenerator;
			if (this.isPossibleToAddEscaper(escapeGenerator._iX, escapeGenerator._iY))
			{
				this._alJewelEscaperTested.Add(escapeGenerator);
			}
		}
		if (this._alJewelEscaperTested.Count == this._confGame._iStartValue)
		{
			return;
		}
		int index = UnityEngine.Random.Range(this._confGame._iStartValue, this._alJewelEscaperTested.Count);
		EscapeGenerator _scrChosenGenerator = this._alJewelEscaperTested[index] as EscapeGenerator;
		this._scrGameObj[_scrChosenGenerator._iX, _scrChosenGenerator._iY].setEscapeObject((int)Game.BonusModifier.fairy_bonus);
		this.playSound(this._scrSceneGame._sounds._acEscaper);
	}

	/// <summary>
	/// Expects a jewel at the generator's cell. It rejects disabled jewels, bombs, fairies, cages
	/// and ropes.
	/// </summary>
	private bool isPossibleToAddEscaper(int _iX, int _iY)
	{
		if (!this._scrGameObj[_iX, _iY].isEnable())
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.cross_bomb_bonus)
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.vertical_bomb_bonus)
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.horizontal_bomb_bonus)
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.spectrum_cross_bomb_bonus)
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.fairy_bonus)
		{
			return false;
		}
		if (this.IsBonusOrExtra(_iX, _iY))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Enters the happy moment and shortens the fireball flight as more moves remain: 0.7 - 0.04 x
	/// (moves - 1), floored at 0.2. One move gives 0.7, six give 0.5, and fourteen compute to 0.18,
	/// which becomes 0.2.
	/// </summary>
	public void playHappyMoment(int _iMoves)
	{
		this._scrMessageController.PlayMessage(MessageController.M_HAPPY_MOMENT);
		this._iActualGameState = Game._STATE_HAPPY;
		// Example for 11 moves: 0.7 - 0.04 x 10 = 0.3 seconds.
		float _fJourneyTime = 0.7f - 0.04f * (_iMoves - 1);
		if (_fJourneyTime < 0.2f)
		{
			_fJourneyTime = 0.2f;
		}
		this._scrFireballController.SetJourneyTime(_fJourneyTime);
	}

	/// <summary>
	/// Spends one remaining move on a fireball from the happy-moment object to a random plain cell,
	/// carrying the cross-bomb code. It retries up to 1000 random cells; after that the last cell
	/// drawn is used as it is.
	/// </summary>
	private void happyMomentFireball()
	{
		int _iX = UnityEngine.Random.Range(0, this._confLevel._iTOTAL_COLS);
		int _iY = UnityEngine.Random.Range(0, this._confLevel._iTOTAL_ROWS);
		int _iTriesLeft = 1000;
		while (!this.isPossiblePosX(_iX) || !this.isPossiblePosY(_iY) || !this.isPossibleGamePosition(_iX, _iY) || !this.isPossibleToHappy(_iX, _iY) || this.IsBonusOrExtra(_iX, _iY))
		{
			_iX = UnityEngine.Random.Range(0, this._confLevel._iTOTAL_COLS);
			_iY = UnityEngine.Random.Range(0, this._confLevel._iTOTAL_ROWS);
			_iTriesLeft--;
			if (_iTriesLeft == 0)
			{
				break;
			}
		}
		// The fireball is launched before the move is spent; updateHappyMoment launches the next
		// one only when no fireball is in flight.
		this._scrFireballController.PlayFireBallHappyMoment(_iX, _iY, (int)Game.BonusModifier.cross_bomb_bonus, this._scrSceneGame._components._goHappyMoment.transform.position, this._scrGameObj[_iX, _iY].transform.position);
		this._scrSceneGame.updateMoves();
	}

	/// <summary>
	/// True when any enabled, unprotected, rope-free jewel holds a cross, line or spectrum bomb.
	/// </summary>
	public bool happyMomentBombExists()
	{
		for (int i = 0; i < this._confLevel._iTOTAL_COLS; i++)
		{
			for (int j = 0; j < this._confLevel._iTOTAL_ROWS; j++)
			{
				if (this.isPossibleToHappyBomb(i, j))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Fires at most one leftover bomb per call, the first found scanning column by column. A
	/// spectrum bomb fires at once with a random colour; other bombs go to the happy-moment list
	/// with multiplier 1.
	/// </summary>
	private bool happyMomemtOverBomb()
	{
		bool result = false;
		for (int i = 0; i < this._confLevel._iTOTAL_COLS; i++)
		{
			for (int j = 0; j < this._confLevel._iTOTAL_ROWS; j++)
			{
				if (this.isPossibleToHappyBomb(i, j))
				{
					if (this._scrGameObj[i, j]._iBonus == (int)Game.BonusModifier.spectrum_cross_bomb_bonus)
					{
						this.bombSpectrumExplosion(i, j, UnityEngine.Random.Range(0, this._confLevel._iTotalColors), (int)Game.BonusModifier.normal);
					}
					else
					{
						this._scrGameObj[i, j].setMultiplicator(1);
						this._alJewelHappyMoment.Add(this._scrGameObj[i, j]);
					}
					result = true;
					return result;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Happy-moment loop, one step per frame: wait for fireballs; launch one while moves remain;
	/// run gameplay until settled; feed the happy list into the queue one jewel per settled pass;
	/// fire leftover bombs one at a time; finally check for game over.
	/// </summary>
	private bool updateHappyMoment()
	{
		if (this._scrFireballController.isFireballsInProgress())
		{
			return false;
		}
		if (this._scrSceneGame.IsPossibleMoves())
		{
			this.happyMomentFireball();
			return false;
		}
		if (!this.updateGameplay())
		{
			return false;
		}
		if (this.spineExpl)
		{
			return false;
		}
		if (this.classicBombAnim)
		{
			return false;
		}
		if (this._alJewelToDestroy.Count > 0)
		{
			return false;
		}
		if (this.IsRuningExplosion())
		{
			return false;
		}
		if (this.IsMovingSomeJewel())
		{
			return false;
		}
		if (this.IsWaitingSomeJewel())
		{
			return false;
		}

		// One jewel per pass lets each blast and its refill finish before the next bomb goes.
		if (_alJewelHappyMoment.Count > 0)
		{
			_alJewelToDestroy.Add(_alJewelHappyMoment[0]);
			_alJewelHappyMoment.Remove(_alJewelHappyMoment[0]);
			return false;
		}
		if (this.IsRuningExplosion())
		{
			return false;
		}
		if (this._alJewelToDestroy.Count > 0)
		{
			return false;
		}
		// Bombs created during the happy moment are set off here after the list is empty.
		if (this.happyMomemtOverBomb())
		{
			return false;
		}
		this.isGameOver();
		return true;
	}

	/// <summary>
	/// False while any fireball is in flight or any jewel is moving.
	/// </summary>
	private bool isPossibleUpdateGamePlay()
	{
		if (this._scrFireballController.isFireballsInProgress())
		{
			return false;
		}
		return !this.IsMovingSomeJewel();
	}

	/// <summary>
	/// Rules for being hit. Null, disabled and protected cells are refused, and so are rope-free
	/// downfall jewels. A rope-free spectrum bomb is refused too, unless _bIgnoreSpectrum is set,
	/// as GetBonusDestroy does. Roped downfall and spectrum jewels can be hit, which removes rope.
	/// </summary>
	public bool isPossibleToDestroy(int _iX, int _iY, bool _bIgnoreSpectrum = false)
	{
		if (this._scrGameObj[_iX, _iY] == null)
		{
			return false;
		}
		if (!this._scrGameObj[_iX, _iY].isEnable())
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY].isProtected())
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.downfall_bonus && this._scrGameObj[_iX, _iY]._iExtra == (int)Game.ExtrasModifier.normal)
		{
			return false;
		}
		// Only the destroy booster passes true, so it can target a spectrum bomb directly.
		if (!_bIgnoreSpectrum && (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.spectrum_cross_bomb_bonus && this._scrGameObj[_iX, _iY]._iExtra == (int)Game.ExtrasModifier.normal))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Plain targets only: enabled, unprotected, unblocked, and neither downfall nor any bomb.
	/// </summary>
	public bool isPossibleToHappy(int _iX, int _iY)
	{
		if (this._scrGameObj[_iX, _iY] == null)
		{
			return false;
		}
		if (!this._scrGameObj[_iX, _iY].isEnable())
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY].isProtected())
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY].IsBlocked())
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.downfall_bonus)
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.cross_bomb_bonus)
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.vertical_bomb_bonus)
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.horizontal_bomb_bonus)
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.spectrum_cross_bomb_bonus)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// True for an enabled, unprotected, rope-free jewel holding a cross, line or spectrum bomb.
	/// </summary>
	public bool isPossibleToHappyBomb(int _iX, int _iY)
	{
		if (this._scrGameObj[_iX, _iY] == null)
		{
			return false;
		}
		if (!this._scrGameObj[_iX, _iY].isEnable())
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY].isProtected())
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY]._iExtra > 0)
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.spectrum_cross_bomb_bonus)
		{
			return true;
		}
		if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.cross_bomb_bonus)
		{
			return true;
		}
		if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.vertical_bomb_bonus)
		{
			return true;
		}
		if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.horizontal_bomb_bonus)
		{
			return true;
		}
		if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.spectrum_cross_bomb_bonus)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True for an in-range, non-hole cell holding an enabled jewel.
	/// </summary>
	public bool isPossibleToReshuffle(int _iX, int _iY)
	{
		if (!this.isPossiblePosX(_iX))
		{
			return false;
		}
		if (!this.isPossiblePosY(_iY))
		{
			return false;
		}
		if (!this.isPossiblePosY(_iY))
		{
			return false;
		}
		if (!this.isPossibleGamePosition(_iX, _iY))
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY] == null)
		{
			return false;
		}
		if (!this._scrGameObj[_iX, _iY].isEnable())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// True for enabled jewels that are fairies, downfall jewels, caged or roped.
	/// </summary>
	public bool isSpecialObjectToReshuffle(int _iX, int _iY)
	{
		if (this._scrGameObj[_iX, _iY] != null && this._scrGameObj[_iX, _iY].isEnable())
		{
			if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.fairy_bonus)
			{
				return true;
			}
			if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.downfall_bonus)
			{
				return true;
			}
			if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.cage_bonus)
			{
				return true;
			}
			if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.cage_two_level_bonus)
			{
				return true;
			}
			if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.cage_three_level_bonus)
			{
				return true;
			}
			if (this._scrGameObj[_iX, _iY]._iExtra == (int)Game.ExtrasModifier.one_extra_cage_level)
			{
				return true;
			}
			if (this._scrGameObj[_iX, _iY]._iExtra == (int)Game.ExtrasModifier.two_extras_cage_level)
			{
				return true;
			}
			if (this._scrGameObj[_iX, _iY]._iExtra == (int)Game.ExtrasModifier.three_extras_cage_level)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Column range check, 0 up to but excluding _iTOTAL_COLS.
	/// </summary>
	public bool isPossiblePosX(int _iX)
	{
		if (_iX < 0)
		{
			return false;
		}
		if (_iX >= this._confLevel._iTOTAL_COLS)
		{
			return false;
		}
		return true;
	}

	public bool isPossiblePosY(int _iY)
	{
		if (_iY < 0)
		{
			return false;
		}
		if (_iY >= this._confLevel._iTOTAL_ROWS)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Doesn't check the range itself; callers check isPossiblePosX/Y first or pass indices from
	/// loops over the board.
	/// </summary>
	public bool isPossibleGamePosition(int _iX, int _iY)
	{
		return this._iWorld[_iX, _iY] >= 0;
	}

	/// <summary>
	/// A hint may use only an in-range, non-hole cell whose jewel is neither caged, roped nor
	/// blocked.
	/// </summary>
	public bool isPossibleHintGamePosition(int _iX, int _iY)
	{
		if (!this.isPossiblePosX(_iX))
		{
			return false;
		}
		if (!this.isPossiblePosY(_iY))
		{
			return false;
		}
		if (this._iWorld[_iX, _iY] < 0)
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.cage_bonus || this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.cage_two_level_bonus || this._scrGameObj[_iX, _iY]._iBonus == (int)Game.BonusModifier.cage_three_level_bonus || this._scrGameObj[_iX, _iY].IsBlocked())
		{
			return false;
		}
		if (this._scrGameObj[_iX, _iY]._iExtra == (int)Game.ExtrasModifier.one_extra_cage_level || this._scrGameObj[_iX, _iY]._iExtra == (int)Game.ExtrasModifier.two_extras_cage_level || this._scrGameObj[_iX, _iY]._iExtra == (int)Game.ExtrasModifier.three_extras_cage_level || this._scrGameObj[_iX, _iY].IsBlocked())
		{
			return false;
		}
		return this._iWorld[_iX, _iY] >= 0;
	}

	/// <summary>
	/// True when no refill is pending.
	/// </summary>
	private bool isJewelRespawnDone()
	{
		return !this.IsWaitingSomeJewel();
	}

	public bool enableWrap()
	{
		return this._confLevel._bGameWrap;
	}

	/// <summary>
	/// Returns the live array, so writes through it change the board itself.
	/// </summary>
	public Jewel[,] getAllJewels()
	{
		return this._scrGameObj;
	}

	public JewelExplosion[,] getAllExplosions()
	{
		return this._scrGameObjExplosion;
	}

	public ScoreSystem getScoreSystem()
	{
		return this._scoreSystem;
	}

	public SceneGame GetSceneGame()
	{
		return this._scrSceneGame;
	}

	public LevelConfig getLevelProp()
	{
		return this._confLevel;
	}

	public GameConfig getGameProp()
	{
		return this._confGame;
	}

	public void setEnableDownfall(bool _bEnable)
	{
		this._bEnableDownfall = _bEnable;
	}

	public bool isEnableAddDownfall()
	{
		return this._bEnableDownfall;
	}

	public bool isEnableHappyMoment()
	{
		return this._iActualGameState == Game._STATE_HAPPY;
	}

	/// <summary>
	/// Waits for explosions only when the game config asks for it.
	/// </summary>
	public bool isExplosionsDone()
	{
		if (this._confGame._bWaitForExplosion)
		{
			return !this.IsRuningExplosion();
		}
		return true;
	}

	public void setCheckCombo(bool _bEnable = true)
	{
		this._bCheckForCombo = _bEnable;
	}

	/// <summary>
	/// Queues without any check; a null from a hole is later dropped by destroyJewels.
	/// </summary>
	public void addJewelToDestroy(int _iX, int _iY)
	{
		this._alJewelToDestroy.Add(this._scrGameObj[_iX, _iY]);
	}

	public void addJewelToHappyMoment(int _iX, int _iY)
	{
		this._alJewelHappyMoment.Add(this._scrGameObj[_iX, _iY]);
	}

	/// <summary>
	/// Falling may start once the queue is empty and, when the config waits for explosions, no
	/// explosion is running.
	/// </summary>
	public bool EnableFall()
	{
		if (this._confGame._bWaitForExplosion)
		{
			if (this._alJewelToDestroy.Count == 0 && !this.IsRuningExplosion())
			{
				return true;
			}
		}
		else if (this._alJewelToDestroy.Count == 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// False while any enabled jewel is falling, or a respawned jewel is not blocked.
	/// </summary>
	public bool EnableSideFall()
	{
		for (int i = 0; i < this._confLevel._iTOTAL_COLS; i++)
		{
			for (int j = 0; j < this._confLevel._iTOTAL_ROWS; j++)
			{
				if (!(this._scrGameObj[i, j] == null))
				{
					if (this._scrGameObj[i, j].isEnable())
					{
						if (this._scrGameObj[i, j].fallDown())
						{
							return false;
						}
						if (this._scrGameObj[i, j].isRespawned() && !this._scrGameObj[i, j].IsBlocked())
						{
							return false;
						}
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// The level's cell position multiplied component-wise by the board's scale.
	/// </summary>
	public Vector3 GetTargetPosition(int _iX, int _iY)
	{
		return Vector3.Scale(_confLevel._v3AllGameObjectPosition[_iX, _iY], _gameObjects._goGameBoard.transform.localScale);
	}

	/// <summary>
	/// The level's activate position, scaled the same way as GetTargetPosition.
	/// </summary>
	public Vector3 getActivatePosition(int _iX, int _iY)
	{
		return Vector3.Scale(this._confLevel.getActivateVector(_iX, _iY), this._gameObjects._goGameBoard.transform.localScale);
	}

	public int getAllActiveBlocks()
	{
		return this._iTotalActiveBlocks;
	}

	/// <summary>
	/// True only while the counter that incAllBlockDestroy raises is still zero.
	/// </summary>
	public bool isAllBlocksDestroyed()
	{
		return this._iTotalActiveBlocks == 0;
	}

	/// <summary>
	/// Raises the counter and sends the new value to the scene's block display.
	/// </summary>
	public void incAllBlockDestroy()
	{
		this._iTotalActiveBlocks++;
		this._scrSceneGame.updateBlocksCount(this._iTotalActiveBlocks);
	}

	public void intDownfalls()
	{
		this._scrSceneGame.updateDownfallsCount(1);
		this.playSound(this._scrSceneGame._sounds._acDownfall);
	}

	public int getAllDownfall()
	{
		return this._iTotalGetDownfall;
	}

	public int getAllEscaper()
	{
		return this._iTotalGetEscaper;
	}

	public void pauseGame()
	{
		this._bPauseGame = true;
	}

	public void playGame()
	{
		this._bPauseGame = false;
	}

	/// <summary>
	/// Asks the scene to check for game over only when isEnd finds the board fully idle.
	/// </summary>
	public void isGameOver()
	{
		if (this.isEnd())
		{
			this._scrSceneGame.CheckGameOver();
		}
	}

	/// <summary>
	/// Idle means all of these: no refill pending, no moving jewel, no explosion, no reshuffle, not
	/// paused, an empty queue, and no jewel playing an animation.
	/// </summary>
	public bool isEnd()
	{
		if (this.IsWaitingSomeJewel())
		{
			return false;
		}
		if (this.IsMovingSomeJewel())
		{
			return false;
		}
		if (this.IsRuningExplosion())
		{
			return false;
		}
		if (this._scrReshuffleController.isProgress())
		{
			return false;
		}
		if (this._bPauseGame)
		{
			return false;
		}
		if (this._alJewelToDestroy.Count != 0)
		{
			return false;
		}
		// Walks every cell; a single jewel still animating keeps the level open.
		for (int i = this._confGame._iStartValue; i < this._confLevel._iTOTAL_COLS; i++)
		{
			for (int j = this._confGame._iStartValue; j < this._confLevel._iTOTAL_ROWS; j++)
			{
				if (!(this._scrGameObj[i, j] == null) && this._scrGameObj[i, j].isPlaying())
				{
					return false;
				}
			}
		}
		return true;
	}

	public void callGameOver()
	{
		this._scrSceneGame.setGameOver();
	}

	public void resetMessage()
	{
		if (this._scrMessageController != null)
		{
			this._scrMessageController.resetCounter();
		}
	}

	public bool isAnimated()
	{
		return this._scrSceneGame.ShowInProgress();
	}

	/// <summary>
	/// The music preference doubles as the sound switch: a clip plays only while the music key
	/// reads 0, which is also what GetInt returns for a missing key. One AudioSource serves every
	/// clip, so a new clip cuts off the last.
	/// </summary>
	private void playSound(AudioClip _clip)
	{
		if (PlayerPrefs.GetInt("music") != 0)
		{
			return;
		}
		this._audioSource.clip = _clip;
		this._audioSource.Play();
	}

	/// <summary>
	/// These counters rely on each Add being matched by a Remove; any nonzero count holds the
	/// gameplay pipeline.
	/// </summary>
	public void AddMovingJewel()
	{
		this._iTotalMovingJewels++;
	}

	public void RemoveMovingJewel()
	{
		this._iTotalMovingJewels--;
	}

	/// <summary>
	/// True while any move is still running.
	/// </summary>
	public bool IsMovingSomeJewel()
	{
		return this._iTotalMovingJewels != 0;
	}

	public void AddRunningExplosion()
	{
		this._iTotalRunningExplosion++;
	}

	public void RemoveRunningExplosion()
	{
		this._iTotalRunningExplosion--;
	}

	public void AddRespawnWaitingJewel()
	{
		this._iTotalJewelWaitingToRespawn++;
	}

	public void RemoveRespawnWaitingJewel()
	{
		this._iTotalJewelWaitingToRespawn--;
	}

	/// <summary>
	/// Decides whether any refill is still pending. Every _bBlocked flag is first cleared. Then
	/// each disabled jewel below the top row is marked blocked when the cell above and its diagonal
	/// neighbours above are each missing, caged or roped, or themselves disabled and blocked.
	/// Scanning from the top row down lets a blocked cell pass its state to the one below within
	/// the same call. With 3 jewels waiting and 1 blocked it returns true; with 2 and 2, false.
	/// </summary>
	public bool IsWaitingSomeJewel()
	{
		this._iTotalJewelBlocked = 0;
		for (int i = this._confLevel._iTOTAL_ROWS; i >= this._confGame._iStartValue; i--)
		{
			for (int j = this._confLevel._iTOTAL_COLS; j >= this._confGame._iStartValue; j--)
			{
				// Resetting here, before a cell is tested, means a mark can come only from this
				// call.
				if (this.isPossiblePosX(j) && this.isPossiblePosY(i) && this.getAllJewels()[j, i] != null)
				{
					this.getAllJewels()[j, i]._bBlocked = false;
				}
				// Column 0 checks the cell above and the one above-right; the last column checks
				// above and above-left; middle columns check all three.
				if (j == this._confGame._iStartValue)
				{
					if (this.isPossiblePosX(j) && this.isPossiblePosY(i))
					{
						if (!(this.getAllJewels()[j, i] == null))
						{
							if (!this.getAllJewels()[j, i].isEnable())
							{
								if (this.isPossiblePosX(j) && this.isPossiblePosY(i + 1) && (!(this.getAllJewels()[j, i + 1] != null) || this.IsBonusOrExtra(j, i + 1) || (!this.getAllJewels()[j, i + 1].isEnable() && this.getAllJewels()[j, i + 1].IsBlocked())))
								{
									if (this.isPossiblePosX(j + 1) && this.isPossiblePosY(i + 1) && (!(this.getAllJewels()[j + 1, i + 1] != null) || this.IsBonusOrExtra(j + 1, i + 1) || (!this.getAllJewels()[j + 1, i + 1].isEnable() && this.getAllJewels()[j + 1, i + 1].IsBlocked())))
									{
										this.getAllJewels()[j, i]._bBlocked = true;
										this._iTotalJewelBlocked++;
									}
								}
							}
						}
					}
				}
				else if (j == this._confLevel._iTOTAL_COLS - 1)
				{
					if (this.isPossiblePosX(j) && this.isPossiblePosY(i))
					{
						if (!(this.getAllJewels()[j, i] == null))
						{
							if (!this.getAllJewels()[j, i].isEnable())
							{
								if (this.isPossiblePosX(j) && this.isPossiblePosY(i + 1) && (!(this.getAllJewels()[j, i + 1] != null) || this.IsBonusOrExtra(j, i + 1) || (!this.getAllJewels()[j, i + 1].isEnable() && this.getAllJewels()[j, i + 1].IsBlocked())))
								{
									if (this.isPossiblePosX(j - 1) && this.isPossiblePosY(i + 1) && (!(this.getAllJewels()[j - 1, i + 1] != null) || this.IsBonusOrExtra(j - 1, i + 1) || (!this.getAllJewels()[j - 1, i + 1].isEnable() && this.getAllJewels()[j - 1, i + 1].IsBlocked())))
									{
										this.getAllJewels()[j, i]._bBlocked = true;
										this._iTotalJewelBlocked++;
									}
								}
							}
						}
					}
				}
				else if (this.isPossiblePosX(j) && this.isPossiblePosY(i))
				{
					if (!(this.getAllJewels()[j, i] == null))
					{
						if (!this.getAllJewels()[j, i].isEnable())
						{
							if (this.isPossiblePosX(j) && this.isPossiblePosY(i + 1) && (!(this.getAllJewels()[j, i + 1] != null) || this.IsBonusOrExtra(j, i + 1) || (!this.getAllJewels()[j, i + 1].isEnable() && this.getAllJewels()[j, i + 1].IsBlocked())))
							{
								if (this.isPossiblePosX(j - 1) && this.isPossiblePosY(i + 1) && (!(this.getAllJewels()[j - 1, i + 1] != null) || this.IsBonusOrExtra(j - 1, i + 1) || (!this.getAllJewels()[j - 1, i + 1].isEnable() && this.getAllJewels()[j - 1, i + 1].IsBlocked())))
								{
									if (this.isPossiblePosX(j + 1) && this.isPossiblePosY(i + 1) && (!(this.getAllJewels()[j + 1, i + 1] != null) || this.IsBonusOrExtra(j + 1, i + 1) || (!this.getAllJewels()[j + 1, i + 1].isEnable() && this.getAllJewels()[j + 1, i + 1].IsBlocked())))
									{
										this.getAllJewels()[j, i]._bBlocked = true;
										this._iTotalJewelBlocked++;
									}
								}
							}
						}
					}
				}
			}
		}
		// Blocked cells will never refill, so they are subtracted from the waiting count.
		return this._iTotalJewelWaitingToRespawn - this._iTotalJewelBlocked != 0;
	}

	/// <summary>
	/// True when the jewel is caged or roped. It expects a jewel at the cell and doesn't check for
	/// null.
	/// </summary>
	public bool IsBonusOrExtra(int x, int y)
	{
		if (this.getAllJewels()[x, y]._iBonus == (int)Game.BonusModifier.cage_bonus || this.getAllJewels()[x, y]._iBonus == (int)Game.BonusModifier.cage_two_level_bonus || this.getAllJewels()[x, y]._iBonus == (int)Game.BonusModifier.cage_three_level_bonus || this.getAllJewels()[x, y]._iExtra == (int)Game.ExtrasModifier.one_extra_cage_level || this.getAllJewels()[x, y]._iExtra == (int)Game.ExtrasModifier.two_extras_cage_level || this.getAllJewels()[x, y]._iExtra == (int)Game.ExtrasModifier.three_extras_cage_level)
		{
			return true;
		}
		return false;
	}

	public bool IsRuningExplosion()
	{
		return this._iTotalRunningExplosion != 0;
	}

	public void CheckLastAnimation()
	{
		Debug.Log("CHECKING LAST ANIM");
		for (int i = 0; i < this._confLevel._iTOTAL_COLS; i++)
		{
			for (int j = 0; j < this._confLevel._iTOTAL_ROWS; j++)
			{
				if (!(this._scrGameObj[i, j] == null))
				{
					this._scrGameObj[i, j].CheckLastAnimationClip();
				}
			}
		}
	}

	public void PlayLastAnimation()
	{
		Debug.Log("PLAY LAST ANIM");
		for (int i = 0; i < this._confLevel._iTOTAL_COLS; i++)
		{
			for (int j = 0; j < this._confLevel._iTOTAL_ROWS; j++)
			{
				if (!(this._scrGameObj[i, j] == null))
				{
					this._scrGameObj[i, j].PlayLastAnimationClip();
				}
			}
		}
	}

	/// <summary>
	/// Arms the destroy booster when the board is settled, stock remains and no other booster is
	/// active. Stock is taken and saved at once. updateGameplay is run here as the readiness test,
	/// so calling it can also advance the pipeline by one step.
	/// </summary>
	public void SetBonusActive(bool active)
	{
		// Only one booster can be active at a time; each booster method checks the other two
		// flags.
		if (this.updateGameplay() && this._iBonusDestroy > 0 && !this._bActiveBonus && !this._bBonusMove && !this._bBonusRandom)
		{
			this._scrSceneGame._components._goBonusDestroySelector.SetActive(true);
			this._bActiveBonus = active;
			this._iBonusDestroy--;
			PlayerPrefs.SetInt("bonusDestroy", this._iBonusDestroy);
			this.playSound(this._scrSceneGame._sounds._acBooster);
			this._scrSceneGame.SetBonusTexts();
		}
	}

	/// <summary>
	/// Arms the extra-move booster under the same conditions; its stock is taken and saved at once,
	/// before any swap uses it.
	/// </summary>
	public void GetBonusMove()
	{
		if (this.updateGameplay() && this._iBonusMove > 0 && !this._bBonusMove && !this._bActiveBonus && !this._bBonusRandom)
		{
			this._scrSceneGame._components._goBonusMoveSelector.SetActive(true);
			this._scrSceneGame._components._goBonusMovePS.SetActive(true);
			this._bBonusMove = true;
			this._iBonusMove--;
			PlayerPrefs.SetInt("bonusMove", this._iBonusMove);
			StartCoroutine(BoosterAC(_scrSceneGame._sounds._acExtraMoveBooster));
			this._scrSceneGame.SetBonusTexts();
		}
	}

	public bool IsDestroyBoosterAnim()
	{
		return destroyAnim;
	}

	/// <summary>
	/// Destroys the tapped jewel when isPossibleToDestroy allows it, spectrum bombs included. A
	/// plain rope-free jewel is scored here, with its block if one breaks. Every other jewel on the
	/// board is dimmed to half alpha, and the DestroyAnim coroutine performs the removal once the
	/// booster animation ends.
	/// </summary>
	public void GetBonusDestroy(int _iX, int _iY)
	{
		if (this.isPossiblePosX(_iX))
		{
			if (this.isPossiblePosY(_iY))
			{
				if (this.isPossibleToDestroy(_iX, _iY, true))
				{
					switch (this._scrGameObj[_iX, _iY]._iBonus)
					{
					case (int)Game.BonusModifier.normal:
						if (_scrGameObj[_iX, _iY]._iExtra > 0)
						{
							_scrGameObj[_iX, _iY].DestroyBoosterAnim(false);
						}
						else
						{
							this._scrGameObj[_iX, _iY].DestroyBoosterAnim(true);
							if (this._scrGameTile[_iX, _iY] != null && this._scrGameTile[_iX, _iY].destroyBlock())
							{
								this._scrSceneGame.incScore(this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreJewel + this._scoreSystem._iScoreBlock);
								this._scrGameObjExplosion[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.classic, this._scrGameObj[_iX, _iY]._iType, true, this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreJewel + this._scoreSystem._iScoreBlock, _iX % 2 == 0, true);
							}
							else
							{
								this._scrSceneGame.incScore(this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreJewel);
								this._scrGameObjExplosion[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.classic, this._scrGameObj[_iX, _iY]._iType, true, this._scrGameObj[_iX, _iY].getMultiplicator() * this._scoreSystem._iScoreJewel, _iX % 2 == 0, true);
							}
						}
						break;
					case (int)Game.BonusModifier.cross_bomb_bonus:
						this._scrGameObj[_iX, _iY].DestroyBoosterAnim(false);
						break;
					case (int)Game.BonusModifier.vertical_bomb_bonus:
						this._scrGameObj[_iX, _iY].DestroyBoosterAnim(false);
						break;
					case (int)Game.BonusModifier.horizontal_bomb_bonus:
						this._scrGameObj[_iX, _iY].DestroyBoosterAnim(false);
						break;
					case (int)Game.BonusModifier.spectrum_cross_bomb_bonus:
						this._scrGameObj[_iX, _iY].DestroyBoosterAnim(false);
						break;
					case (int)Game.BonusModifier.fairy_bonus:
						if (_scrGameObj[_iX, _iY]._iExtra > 0)
						{
							_scrGameObj[_iX, _iY].DestroyBoosterAnim(false);
						}
						else
						{
							this._scrGameObj[_iX, _iY].DestroyBoosterAnim(true);
						}
						break;
					case (int)Game.BonusModifier.cage_bonus:
						_scrGameObj[_iX, _iY].DestroyBoosterAnim(false);
						break;
					case (int)Game.BonusModifier.cage_two_level_bonus:
						_scrGameObj[_iX, _iY].DestroyBoosterAnim(false);
						break;
					case (int)Game.BonusModifier.cage_three_level_bonus:
						_scrGameObj[_iX, _iY].DestroyBoosterAnim(false);
						break;
					case (int)Game.BonusModifier.downfall_bonus:
						_scrGameObj[_iX, _iY].DestroyBoosterAnim(false);
						break;
					}
					// The booster is spent here; destroyAnim holds gameplay and makes
					// destroyOnlyOne skip scoring the jewel a second time.
					_bActiveBonus = false;
					destroyAnim = true;
					// Same cell order as the restore loop in DestroyAnim, which undoes this.
					for (int i = this._confLevel._iTOTAL_ROWS - 1; i >= 0; i--)
					{
						for (int j = this._confGame._iStartValue; j < this._confLevel._iTOTAL_COLS; j++)
						{
							if (this._scrGameObj[j, i] != null)
							{
								if (j != _iX || i != _iY)
								{
									this._scrGameObj[j, i].SetSpriteAlpha(0.5f);
								}
							}
						}
					}
					this.playSound(this._scrSceneGame._sounds._acDestroyBooster);
					StartCoroutine(DestroyAnim(_iX, _iY));
				}
			}
		}
	}

	/// <summary>
	/// Waits until neither booster animation is playing, restores full alpha and hides the selector
	/// and booster sprite, then removes the jewel.
	/// </summary>
	private IEnumerator DestroyAnim(int _iX, int _iY)
	{
		yield return new WaitWhile(() =>
			_scrGameObj[_iX, _iY].GetComponent<Animation>().IsPlaying("destroyBooster")
			|| _scrGameObj[_iX, _iY].GetComponent<Animation>().IsPlaying("destroyBooster2"));

		// Undoes the dimming from GetBonusDestroy on every other jewel.
		for (int i = this._confLevel._iTOTAL_ROWS - 1; i >= 0; i--)
		{
			for (int j = this._confGame._iStartValue; j < this._confLevel._iTOTAL_COLS; j++)
			{
				if (this._scrGameObj[j, i] != null)
				{
					if (j != _iX || i != _iY)
					{
						this._scrGameObj[j, i].SetSpriteAlpha(1f);
					}
				}
			}
		}
		this._scrSceneGame._components._goBonusDestroySelector.SetActive(false);
		this._scrGameObj[_iX, _iY]._components._goDestroyBooster.SetActive(false);
		// destroyJewel runs while destroyAnim is still true, so a plain jewel isn't scored twice;
		// the flag is cleared only afterwards.
		this.destroyJewel(_iX, _iY);
		this.resetAutohint();
		destroyAnim = false;
	}

	/// <summary>
	/// Chooses six different destroyable jewels at random, sends a scarab toward each and queues
	/// them at once. _bBonusRandom holds updateGameplay until RandomAnim ends, so removal waits for
	/// the scarabs.
	/// </summary>
	public void GetBonusRandom()
	{
		if (this.updateGameplay() && this._iBonusRandom > 0 && !this._bBonusMove && !this._bActiveBonus && !this._bBonusRandom)
		{
			this._scrSceneGame._components._goBonusRandomSelector.SetActive(true);
			this._bBonusRandom = true;
			ArrayList _alChosen = new ArrayList();
			for (int i = 0; i < 6; i++)
			{
				int _iX = UnityEngine.Random.Range(0, this._confLevel._iTOTAL_COLS);
				int _iY = UnityEngine.Random.Range(0, this._confLevel._iTOTAL_ROWS);
				// Each pick repeats until it lands on an in-range, enabled, destroyable jewel not
				// already chosen; there is no limit on tries.
				while (!this.isPossiblePosX(_iX) || !this.isPossiblePosY(_iY) || !this.isPossibleGamePosition(_iX, _iY) || !this.isPossibleToDestroy(_iX, _iY, false) || this._scrGameObj[_iX, _iY].isProtected() || !this._scrGameObj[_iX, _iY].isEnable() || _alChosen.Contains(this._scrGameObj[_iX, _iY].gameObject))
				{
					_iX = UnityEngine.Random.Range(0, this._confLevel._iTOTAL_COLS);
					_iY = UnityEngine.Random.Range(0, this._confLevel._iTOTAL_ROWS);
				}
				_alChosen.Add(this._scrGameObj[_iX, _iY].gameObject);
				GameObject _goScarab = UnityEngine.Object.Instantiate<GameObject>(this._gameObjects._goPrefRandomScarab);
				_goScarab.transform.parent = this._gameObjects._goGameObjContainer.transform;
				_goScarab.GetComponent<RandomScarab>().SetDestination(this._scrGameObj[_iX, _iY].gameObject.transform.localPosition);
				// Queued immediately, but drained only after RandomAnim clears _bBonusRandom.
				this.addJewelToDestroy(_iX, _iY);
			}
			StartCoroutine(BoosterAC(_scrSceneGame._sounds._acRandomBooster));
			StartCoroutine(RandomAnim());
			this._iBonusRandom--;
			PlayerPrefs.SetInt("bonusRandom", this._iBonusRandom);
			this._scrSceneGame.SetBonusTexts();
		}
	}

	/// <summary>
	/// Waits 1.7 seconds, the time given to the scarabs, then hides the selector, resets the hint
	/// and lets gameplay resume.
	/// </summary>
	private IEnumerator RandomAnim()
	{
		yield return new WaitForSeconds(1.7f);

		this._scrSceneGame._components._goBonusRandomSelector.SetActive(false);
		this.resetAutohint();
		this._bBonusRandom = false;
	}

	/// <summary>
	/// Plays the shared booster clip, waits a third of its length, then plays the booster's own
	/// clip, which cuts off the first on the shared AudioSource.
	/// </summary>
	private IEnumerator BoosterAC(AudioClip newClip)
	{
		this._audioSource.pitch = 1f;
		this.playSound(this._scrSceneGame._sounds._acBooster);

		// A third of the shared clip's length, so the two sounds overlap for only part of it.
		yield return new WaitForSeconds(this._scrSceneGame._sounds._acBooster.length / 3f);

		this.playSound(newClip);
	}
}
