/*
 * Drives one board jewel: each frame Update checks the Game controller's flags and then runs a
 * JewelState machine that moves the jewel between start and end positions, set by a *Property
 * method before the matching start* call. Every start adds to the controller's _iTotalMovingJewels
 * and every finish subtracts, so the controller can tell when the board is still. A destroyed
 * jewel is disabled, counted in _iTotalJewelWaitingToRespawn and flagged for respawn. Once
 * explosions are done it claims a free top cell through ChangeSwapMatrix, takes a random type and
 * drops in from above. The bonus setters turn it into bombs, escapers, downfall items, boxes or
 * ropes, showing each level by toggling child objects and particle systems.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The Animation component plays clips such as touchdown, hide and fall, and the BoxCollider is
/// switched on and off together with the sprite renderer and _bEnable in setEnable.
/// </summary>
[RequireComponent(typeof(BoxCollider), typeof(Animation), typeof(AudioSource))]
public class Jewel : MonoBehaviour
{   
    // Jewel visible states for sprite sheets
    public enum JewelState
    {
        /// <summary>
        /// Set by reset, and treated like wait by isPossibleStateToRise.
        /// </summary>
        activate,
        wait,

        /// <summary>
        /// A swap back also runs in the swap state; the flag passed to startSwap decides whether
        /// touchdown plays on arrival.
        /// </summary>
        swap,
        swap_back,
        hint,

        fall,
        respawn,

        /// <summary>
        /// A reshuffle runs go_to_bag, then wait_in_bag until the controller sets _bReshuffleIsEnd,
        /// then go_to_board.
        /// </summary>
        reshuffle_go_to_bag,
        reshuffle_wait_in_bag,
        reshuffle_go_to_board,

        /// <summary>
        /// A collected downfall item arcs toward its target in this state and is then destroyed and
        /// queued for respawn.
        /// </summary>
        downfallTravel,

        /// <summary>
        /// Escaper creation passes through the two scale states before returning to wait;
        /// escaperRise is the climbing swap started by checkEscaperUp.
        /// </summary>
        escaperScaleDown,
        escaperScaleUp,
        escaperRise
    };

    #region JEWEL_COMPONENTS

    /// <summary>
    /// Child objects for the sprite, glow, rope and box levels, particle hosts and the
    /// destroy-booster effect; init reads components from them, so all must be assigned before
    /// createJewel.
    /// </summary>
    public JewelComponents      _components;

    #endregion


    #region MEMBER

    public bool                 _bFall;

    /// <summary>
    /// Kept equal to the collider and renderer state; fall and respawn scans treat a disabled jewel
    /// as an empty cell.
    /// </summary>
    public bool                 _bEnable;
    /// <summary>
    /// A blocked jewel never falls and does not try to respawn while it stays blocked.
    /// </summary>
    public  bool                _bBlocked;
    private bool                _bWasIncrement;
    private bool                _bGlowAnim;
    /// <summary>
    /// While set, destroyJewel, DestroyBox and UpdateRopeObject do nothing; disableProtection
    /// clears it once the controller's global protection is off.
    /// </summary>
    public bool                 _bIsProtected;

    /// <summary>
    /// Set on destruction and cleared when the respawn move lands; while set, the jewel skips fall
    /// checks and keeps updating even though disabled.
    /// </summary>
    public bool                 _bRespawn;
    /// <summary>
    /// True during a fall this jewel started; it sends updates to updateFallJewel and keeps
    /// updateJewelBehaviour from starting another fall.
    /// </summary>
    public bool                 _bLocalFallChecker;
    /// <summary>
    /// Latch so each jewel adds to the controller's side-check counter only once until reset.
    /// </summary>
    private bool                _bLocalSideChecker;
    /// <summary>
    /// Reported by fallDown: true after a straight fall starts, false once a scan finds no straight
    /// fall.
    /// </summary>
    private bool                _bFallDown;
    /// <summary>
    /// Selects the 0.8× speed factor used for diagonal falls instead of the 1.25× factor used for
    /// straight falls.
    /// </summary>
    private bool                _bMoreSpeed;

    /// <summary>
    /// Set by startSwap so that a swap back plays touchdown on arrival.
    /// </summary>
    private bool                _bPlayAnimationAfterSwipe;
    /// <summary>
    /// Decides whether _v3Increase is added to or subtracted from the arc center in reshuffle and
    /// downfall moves.
    /// </summary>
    private bool                _bLeft;
    /// <summary>
    /// Set by isReadyDownfall once a downfall item sits in row _iStartValue.
    /// </summary>
    public bool                 _bReadyToDownfallGain;
    /// <summary>
    /// While true, updateClassicBomb ties the sprite's spin speed to its shrinking scale.
    /// </summary>
    private bool                _bRotationSpeed;

    public int                  _iX;                // Position in game grid
    /// <summary>
    /// Written only by startReshuffle and applied to the matrix by startReshuffleShowJewel when the
    /// jewel leaves the bag.
    /// </summary>
    public int                  _iNewX;             // NewPosition in game grid
    public int                  _iY;                // Position in game grid
    public int                  _iNewY;             // NewPosition in game grid
    public int                  _iType;             // Jewel
    public int                  _iBonus;            // Jewel bonus type
    /// <summary>
    /// Number of rope levels; destroyJewel removes one level per hit while this is above zero.
    /// </summary>
    public int                  _iExtra;
    /// <summary>
    /// Multiplies bomb points in setBombByBonus; createJewel and every destruction set it back to
    /// 1.
    /// </summary>
    private int                 _iScoreMultiplicator;
    /// <summary>
    /// Reset to 0 when a row or column bomb is made, and passed to setBombSprite.
    /// </summary>
    public int                  _iActualAnimationFrame;

    private bool                _bIsInited
    { get; set; }

    /// <summary>
    /// Time.time when the current move began; every move derives its progress from the time elapsed
    /// since then.
    /// </summary>
    private float               _fStartTime
    { get; set; }
    /// <summary>
    /// Distance of a speed-based move; progress is elapsed time × speed ÷ this length.
    /// </summary>
    private float               _fJourneyLength
    { get; set; }
    /// <summary>
    /// Copied from the config in createJewel; fall and respawn moves scale it up or down.
    /// </summary>
    public float                _fSpeed;

    public  JewelState          _eActualState;      // Jewel state like appear, swap, swap back, hint or wait

    public AnimInfo             _animations;
    public JewelSounds          _sounds;
    public  GameObject          _goGlow;

    #endregion

    private tk2dSprite          _sprJewel;
    private tk2dSprite          _sprGlowJewel;

    public  Animation           _animation;
    private Animation           _animFloating;
    private AudioSource         _audioSource;

    private MeshRenderer        _renderer;
    private MeshRenderer        _rendererGlow;
    private BoxCollider         _collider;
    private TrailRenderer       _trailRenderer;

    private ParticleSystem      _psCage1a;
    private ParticleSystem      _psCage1b;
    private ParticleSystem      _psCage2;
    private ParticleSystem      _psCage3a;
    private ParticleSystem      _psCage3b;
    private ParticleSystem      _psCage3c;
    private ParticleSystem      _psCage3d;
    private ParticleSystem      _psBox1a;
    private ParticleSystem      _psBox1b;
    private ParticleSystem      _psBox2;
    private ParticleSystem      _psBox3;

    private Game                _gameController;
    private GameConfig          _confGame;

    public Vector3              _v3LocalPosition
    { get; set; }
    public Vector3              _v3Position
    { get; set; }
    public Vector3              _v3LocalScale
    { get; set; }
    public Vector3              _v3RiseUpVector
    { get; set; }
    /// <summary>
    /// Entry point above the board where a respawned jewel appears; set by the prepare methods.
    /// </summary>
    private Vector3             _v3PositionActivate
    { get; set; }
    /// <summary>
    /// Start and end are shared by every kind of move and are overwritten by each *Property method
    /// and by startRespawn.
    /// </summary>
    private Vector3             _v3PositionStart
    { get; set; }
    private Vector3             _v3PositionEnd
    { get; set; }
    /// <summary>
    /// Arc center for reshuffle and downfall moves, recomputed every frame from start, end and
    /// _v3Increase.
    /// </summary>
    private Vector3             _v3PosCenter
    { get; set; }
    private Vector3             _v3Increase
    { get; set; }
    private Vector3             _v3RiseCenter
    { get; set; }
    private Vector3             _v3SelCenter
    { get; set; }
    /// <summary>
    /// Final board position of a reshuffle, kept while the jewel goes to the bag and waits there.
    /// </summary>
    private Vector3             _v3ReshuffleTarget
    { get; set; }
      
    private Color               _spectrumAlpha;
    /// <summary>
    /// Duration in seconds of the time-based arc moves; startReshuffle randomizes it and
    /// startDownfallRecevive sets it to 0.7.
    /// </summary>
    private float               _fJourneyTime = 0.6f;

    /// <summary>
    /// Clip captured by CheckLastAnimationClip so that PlayLastAnimationClip can play it again.
    /// </summary>
    private AnimationClip       _animLastClip;
    private bool                _bIsAnimated;

    /// <summary>
    /// Lets touchdown play once when the jewel settles in wait; starting a fall or respawn sets it
    /// again.
    /// </summary>
    private bool                _bPlay = true;

    void Start()
    {
    }

    /// <summary>
    /// Init
    /// </summary>
    void init()
    {
        // Runs once, from createJewel: it caches the components, hides the glow and overlay
        // objects and leaves the jewel disabled.
        this.gameObject.AddComponent<AudioSource>();
        
        _animation = GetComponent<Animation>();
        _animFloating = _components._goSprJewel.GetComponent<Animation>();
        _audioSource = GetComponent<AudioSource>();
        // Sounds start only through playAudio, at this fixed volume.
        _audioSource.playOnAwake = false;
        _audioSource.volume = 0.3f;
        
        _collider = GetComponent<BoxCollider>();

        _sprJewel = _components._goSprJewel.GetComponent<tk2dSprite>();
        _sprGlowJewel = _components._goSprGlow.GetComponent<tk2dSprite>();
        _renderer = _components._goSprJewel.GetComponent<MeshRenderer>();
        _rendererGlow = _components._goSprGlow.GetComponent<MeshRenderer>();

        _psCage1a = _components._goCage1a.GetComponent<ParticleSystem>();
        _psCage1b = _components._goCage1b.GetComponent<ParticleSystem>();
        _psCage2 = _components._goCage2.GetComponent<ParticleSystem>();
        _psCage3a = _components._goCage3a.GetComponent<ParticleSystem>();
        _psCage3b = _components._goCage3b.GetComponent<ParticleSystem>();
        _psCage3c = _components._goCage3c.GetComponent<ParticleSystem>();
        _psCage3d = _components._goCage3d.GetComponent<ParticleSystem>();
        _psBox1a = _components._goBox1a.GetComponent<ParticleSystem>();
        _psBox1b = _components._goBox1b.GetComponent<ParticleSystem>();
        _psBox2 = _components._goBox2.GetComponent<ParticleSystem>();
        _psBox3 = _components._goBox3.GetComponent<ParticleSystem>();

        // Overlays start hidden here; activateJewel and reset hide them again each time the jewel
        // is reused.
        _rendererGlow.enabled = false;
        _components._goSprGlow2.SetActive(false);

        _components._goRopeLevel1.SetActive(false);
        _components._goRopeLevel2.SetActive(false);
        _components._goRopeLevel3.SetActive(false);

        _components._goBoxLevel1.SetActive(false);
        _components._goBoxLevel2.SetActive(false);
        _components._goBoxLevel3.SetActive(false);

        _components._goDestroyBooster.SetActive(false);

        setEnable(false);

        _bIsInited = true;
    }

    /// <summary>
    /// Must run before any other call, because it supplies the config and controller that every
    /// update reads. init runs only on the first call, so calling again on a reused jewel just
    /// refreshes the config, speed, controller and multiplicator and disables the jewel.
    /// </summary>
    public void createJewel(Game _controller,GameConfig _configGame)
    {
        _confGame = _configGame;
        _fSpeed = _configGame._fSpeed;

        if (!_bIsInited)
        {
            init();
        }

        _gameController = _controller;
        setEnable(false);

        _iScoreMultiplicator = 1;
    }

    /// <summary>
    /// Places the jewel in a cell with a type, bonus and extra, restores the sprite's default
    /// transform and picks the sprite named by the config prefix plus the type, so type 3 selects
    /// the prefix followed by "3". Rope and box overlays are hidden here; callers that want them
    /// must set them afterwards.
    /// </summary>
    public void activateJewel(int _ix,int _iy,int _itype,int _ibonus,int _iextras)
    {
        _iX = _ix;
        _iY = _iy;
        _iType = _itype;
        _iBonus = _ibonus;
        _iExtra = _iextras;

        transform.eulerAngles = Vector3.zero;
        _sprJewel.transform.localScale = Vector3.one;
        _sprJewel.scale = Vector3.one;
        _sprJewel.transform.localPosition = new Vector3(0.0f, 0.0f, -2.0f);
        
        setSprite(_confGame._sGameObjectName, _iType);
        setEnable(true);

        _components._goSprJewel.SetActive(true);
        _components._goSprGlow2.SetActive(false);

        _components._goRopeLevel1.SetActive(false);
        _components._goRopeLevel2.SetActive(false);
        _components._goRopeLevel3.SetActive(false);

        _components._goBoxLevel1.SetActive(false);
        _components._goBoxLevel2.SetActive(false);
        _components._goBoxLevel3.SetActive(false);

        _components._goDestroyBooster.SetActive(false);


        // A respawn may already carry the downfall bonus, so setDownfallObject is called with the
        // local flag to bypass its plain-jewel guard, and false is passed to the controller's
        // setEnableDownfall.
        if (_iBonus == (int)Game.BonusModifier.downfall_bonus)
        {
            setDownfallObject((int)Game.BonusModifier.downfall_bonus, true);
            _gameController.setEnableDownfall(false);
        }
    }
    
    /// <summary>
    /// Returns a reused jewel to the activate state with every movement, animation and side-check
    /// flag cleared and the overlays hidden. Type, bonus, extra and cell are left for activateJewel
    /// to set.
    /// </summary>
    public void reset()
    {
        _eActualState = JewelState.activate;

        _bBlocked  = false;
        _bWasIncrement = false;
        _bGlowAnim = false;
        _bIsProtected = false;
        _bRespawn  = false;
        _bLocalFallChecker = false;
        _bLocalSideChecker = false;  
        _bFallDown  = false;
        _bMoreSpeed = false;
        _bPlayAnimationAfterSwipe = false;
        _bLeft      = false;
        _bPlay      = true;

        _bRotationSpeed       = false;
        _bReadyToDownfallGain = false;

        _iActualAnimationFrame = 0;
        _components._goSprGlow2.SetActive(false);

        _components._goRopeLevel1.SetActive(false);
        _components._goRopeLevel2.SetActive(false);
        _components._goRopeLevel3.SetActive(false);

        _components._goBoxLevel1.SetActive(false);
        _components._goBoxLevel2.SetActive(false);
        _components._goBoxLevel3.SetActive(false);

        _components._goDestroyBooster.SetActive(false);
        
        // Zeroing the glow rotation speed and angle keeps a former bomb's spin from carrying over.
        _sprJewel.GetComponent<GlowRotation>().SetSpeed(0);
        _sprJewel.transform.eulerAngles = Vector3.zero;
        _sprJewel.scale = Vector3.one;
        _sprJewel.transform.localScale = Vector3.one;
        _sprJewel.transform.localPosition = new Vector3(0.0f, 0.0f, -2.0f);
    }

    /// <summary>
    /// Waits a random 0.1 to 1.19 s, since the float Random.Range includes both ends, before
    /// playing the floating clip on the sprite child, so each jewel starts floating at its own
    /// time.
    /// </summary>
    void startFlaoting()
    {
        StartCoroutine(WaitForFloaing());
    }

    IEnumerator WaitForFloaing()
    {
        yield return new WaitForSeconds(Random.Range(0.1f, 1.19f));
        _animFloating.Play();
    }

    /// <summary>
    /// Update calls this each frame while the jewel is disabled, flagged for respawn and not
    /// blocked. It does nothing until the controller reports explosions done. The wrap or non-wrap
    /// prepare method must then claim a cell and call activateJewel before startRespawn runs,
    /// because startRespawn turns the start position set there into the end point.
    /// </summary>
    public void respawnJewel()
    {
        // Respawn is only placed once the controller reports the explosions done.
        if (!_gameController.isExplosionsDone())
        {
            return;
        }

        if (_gameController.enableWrap())
        {
            if (prepareNewPositionWithWrap())
            {
                startRespawn();
            }
        }
        else if (prepareNewPositionWithoutWrap())
        {
            startRespawn();
        }
    }

    /// <summary>
    /// Nothing runs while the controller plays its own animation or spine explosion, and a disabled
    /// jewel keeps updating only while it waits to respawn. Within a frame, bonus animations and
    /// moves come first, then disableProtection, then the respawn attempt.
    /// </summary>
    void Update()
    {
        if (!isEnable() && !_bRespawn)
            return;

        if (_gameController.isAnimated())
            return;

        if (_gameController.isSpineExpl())
            return;

		//For bomb spine version
        if (_gameController.IsClassicBombAnim())
        {
            // While the controller runs the classic bomb animation, only the bomb spin is updated
            // for each jewel.
            updateClassicBomb();
            return;
        }

		// Jewel behaviour update
        updateBehaviour();

        // Per-jewel protection is dropped each frame once the controller's global protection flag
        // is off.
        disableProtection();

        // Jewel respawn update
        if (!isEnable() && _bRespawn && !IsBlocked())
        {
            // A respawn is tried every frame until a prepare method claims a cell; activateJewel
            // then re-enables the jewel, which ends these calls.
            respawnJewel();
        }
    }

    /// <summary>
    /// Runs the glow and escaper animations and the gravity check first, then advances the move for
    /// the current state; wait and the other states need no per-frame move.
    /// </summary>
    void updateBehaviour()
    {
        updateJewelBonusAnimation();
        updateJewelBehaviour();

        switch(_eActualState)
        {
            // Jewels stay in the bag until the controller flags the reshuffle as ended, then each
            // leaves for its stored cell.
            case JewelState.reshuffle_wait_in_bag:
                {
                    if (!_gameController._bReshuffleIsEnd)
                    {
                        return;
                    }

                    _eActualState = JewelState.reshuffle_go_to_board;
                    startReshuffleShowJewel();
                    break;
                }

            case JewelState.downfallTravel:
                {
                    updateReceiveDownfallJewel();
                    break;
                }

            case JewelState.reshuffle_go_to_bag:
                {
                    updateReshuffleJewel();
                    break;
                }
            case JewelState.escaperRise:
                {
                    updateRiseJewel();
                    break;
                }

            case JewelState.reshuffle_go_to_board:
                {
                    updateReshuffleJewel();
                    break;
                }

            case JewelState.swap:
                {
                    updateSwapJewel();
                    break;
                }
                
            case JewelState.respawn:
                {
                    updateRespawnJewel();
                    break;
                }              

            case JewelState.fall:
                {
                    // A fall state without the local checker is one that has landed;
                    // updateJewelBehaviour then returns it to wait.
                    if (_bLocalFallChecker)
                    {
                        updateFallJewel();
                    }

                    break;
                }
            case JewelState.wait:
            {
                break;
            }

            default:
            {
                break;
            }
        }
    }

    /// <summary>
    /// Progress is distance covered over journey length, so a swap takes _fJourneyLength ÷ _fSpeed
    /// seconds: 1.2 units at speed 6 is 0.2 s. Lerp clamps the fraction at 1, so the jewel stops on
    /// its target. The move ends once the fraction exceeds the config's _iDefIntVal, and the jewel
    /// then releases its moving count.
    /// </summary>
    void updateSwapJewel()
    {
        float distCovered = (Time.time - _fStartTime) * _fSpeed;
        float fracJourney = distCovered / _fJourneyLength;

        transform.position = Vector3.Lerp(_v3PositionStart, _v3PositionEnd, fracJourney);
        
        if (fracJourney > _confGame._iDefIntVal)
        {
            _gameController._iTotalMovingJewels--;
            _eActualState = JewelState.wait;

            // Only a swap back plays touchdown, and clearing the flag makes it play once.
            if (_bPlayAnimationAfterSwipe)
            {
                _bPlayAnimationAfterSwipe = !_bPlayAnimationAfterSwipe;
                playAnimation(_animations._Touchdown);
            }
        }
    }
    
    /// <summary>
    /// Uses the same speed-based lerp as a swap. Both jewels in an escaper swap run this, and each
    /// releases its own moving count and plays touchdown on arrival.
    /// </summary>
    void updateRiseJewel()
    {
        float distCovered = (Time.time - _fStartTime) * _fSpeed;
        float fracJourney = distCovered / _fJourneyLength;

        transform.position = Vector3.Lerp(_v3PositionStart, _v3PositionEnd, fracJourney);

        if (fracJourney > _confGame._iDefIntVal)
        {
            _gameController._iTotalMovingJewels--;
            _eActualState = JewelState.wait;

            playAnimation(_animations._Touchdown);
        }
    }

    /// <summary>
    /// A diagonal fall (_bMoreSpeed) moves at 0.8 × _fSpeed and a straight fall at 1.25 ×, so with
    /// _fSpeed 10 that is 8 and 12.5 units per second.
    /// </summary>
    void updateFallJewel()
    {
        float distCovered;

        if (_bMoreSpeed)
        {
            distCovered = (Time.time - _fStartTime) * (_fSpeed - _fSpeed / 5);
        }
        else
        {
            distCovered = (Time.time - _fStartTime) * (_fSpeed + _fSpeed / 4);
        }

        float fracJourney = distCovered / _fJourneyLength;

        transform.position = Vector3.Lerp(_v3PositionStart, _v3PositionEnd, fracJourney);

        // On landing the jewel looks for a further fall at once, so it can drop several cells in a
        // chain without first settling in wait.
        if (fracJourney > _confGame._iDefIntVal)
        {
            _gameController._iTotalMovingJewels--;
            _bLocalFallChecker = false;

            if (_bMoreSpeed)
            {
                _bMoreSpeed = false;   
            }

            fallDownIsEnable();
        }
    }
    
    /// <summary>
    /// The speed is _fSpeed plus half its integer part: 7.5 gives 7 &gt;&gt; 1 = 3, so 10.5 units
    /// per second. Landing clears _bRespawn and releases the moving count added by startRespawn;
    /// startRespawn has already taken the waiting-to-respawn count.
    /// </summary>
    void updateRespawnJewel()
    {
        float distCovered = (Time.time - _fStartTime) * (_fSpeed + ((int)_fSpeed >> 1));
        float fracJourney = distCovered / _fJourneyLength;

        transform.position = Vector3.Lerp(_v3PositionStart, _v3PositionEnd, fracJourney);

        if (fracJourney > _confGame._iDefIntVal)
        {
            _bRespawn = false;
            _gameController._iTotalMovingJewels--;
            _eActualState = JewelState.wait;
        }
    }

    /// <summary>
    /// This move is time-based, so every reshuffle leg takes _fJourneyTime whatever the distance.
    /// </summary>
    void updateReshuffleJewel()
    {
        float fracJourney = (Time.time - _fStartTime) / _fJourneyTime;

        // Arc calculation
        _v3PosCenter = (_v3PositionStart + _v3PositionEnd);

        // The center is the sum of start and end, not their midpoint, shifted by _v3Increase to
        // the side chosen by _bLeft.
        if (_bLeft)
        {
            _v3PosCenter += _v3Increase;
        }
        else
        {
            _v3PosCenter -= _v3Increase;
        }
        
        // Slerp between the two offsets from the center turns and rescales the vector, so adding
        // the center back traces a curve rather than a straight line; Slerp clamps the fraction,
        // so late frames hold the end point.
        _v3RiseCenter = _v3PositionStart - _v3PosCenter;
        _v3SelCenter = _v3PositionEnd - _v3PosCenter;

        transform.position = Vector3.Slerp(_v3RiseCenter, _v3SelCenter, fracJourney);
        transform.position += _v3PosCenter;

        // Arriving at the bag only switches to waiting and hides the jewel. The board leg releases
        // the counts added by startReshuffle and startReshuffleShowJewel together, hence the
        // subtraction of 2.
        if (fracJourney > 1)
        {
            if (_eActualState == JewelState.reshuffle_go_to_bag)
            {
                _eActualState = JewelState.reshuffle_wait_in_bag;
                playAnimation(_animations._Hide);
            }
            else
            {
                _gameController._iTotalMovingJewels-=2;
                _eActualState = JewelState.wait;
                playAnimation(_animations._Touchdown);
            }
        }
    }

    /// <summary>
    /// Uses the same arc as a reshuffle, over the fixed 0.7 s set in startDownfallRecevive.
    /// </summary>
    void updateReceiveDownfallJewel()
    {
        float fracJourney = (Time.time - _fStartTime) / _fJourneyTime;

        // Arc calculation
        _v3PosCenter = (_v3PositionStart + _v3PositionEnd);

        if (_bLeft)
        {
            _v3PosCenter += _v3Increase;
        }
        else
        {
            _v3PosCenter -= _v3Increase;
        }
        
        _v3RiseCenter = _v3PositionStart - _v3PosCenter;
        _v3SelCenter = _v3PositionEnd - _v3PosCenter;

        transform.position = Vector3.Slerp(_v3RiseCenter, _v3SelCenter, fracJourney);
        // The z is forced to -4 before the center is added back, so the final depth is -4 plus the
        // center's z.
        transform.position = new Vector3(transform.position.x, transform.position.y, -4f);
        transform.position += _v3PosCenter;

        // On arrival the item is counted through intDownfalls. Bonus and protection are cleared
        // first because destroyJewel does nothing on a protected jewel, and the jewel then goes
        // through the normal destroy-and-respawn path.
        if (fracJourney > 1)
        {
            playAnimation(_animations._Hide);
            _gameController.intDownfalls();
            _eActualState = JewelState.wait;
            _gameController._iTotalMovingJewels--;
            _iBonus = (int)Game.BonusModifier.normal;
            _bIsProtected = false;
            destroyJewel();
        }
    }

    /// <summary>
    /// A disabled jewel shows no glow and runs no escaper steps.
    /// </summary>
    void updateJewelBonusAnimation()
    {
        if (!isEnable())
            return;

        // Update glow animation
        if (_bGlowAnim)
        {
            updateGlow();   
        }

        // Update created bonus animation
        updateEcaperCreateAnim();
    }

    /// <summary>
    /// Gravity step for a jewel that is neither in its own fall nor respawning; it runs only while
    /// the controller allows falls.
    /// </summary>
    void updateJewelBehaviour()
    {
        if (!_gameController.EnableFall())
            return;

        // Normal fall will be overwritten by localfall
        if (_bLocalFallChecker)
            return;

        // Respawn jewel will do nothing during the checking if respawned
        if (_bRespawn)
            return;

        // _bPlay makes touchdown play once each time the jewel settles.
        if (_eActualState == JewelState.wait && _bPlay)
        {
            _bPlay = false;
            playAnimation(_animations._Touchdown);
        }

        // Check fall down
        if (fallDownIsEnable())
            return;

        // No further fall was possible, so a jewel that was falling has landed: it returns to
        // wait, plays touchdown and, if plain, gets its normal sprite again.
        if (_eActualState == JewelState.fall)
        {
            _eActualState = JewelState.wait;
            playAnimation(_animations._Touchdown);

            if (_iBonus == (int)Game.BonusModifier.normal && _iExtra == (int)Game.ExtrasModifier.normal)
            {
                setSprite(_confGame._sGameObjectName, _iType);
            }
        }

        if (_eActualState == JewelState.respawn)
        {
            playAnimation(_animations._Touchdown);

            if (_iBonus == (int)Game.BonusModifier.normal && _iExtra == (int)Game.ExtrasModifier.normal)
            {
                setSprite(_confGame._sGameObjectName, _iType);
            }
        }
    }

    /// <summary>
    /// Tries to move the jewel down one free cell, toward lower row indices. Caged, roped and
    /// blocked jewels stay put. The scan starts one step below, passes over off-board cells, and
    /// passes over non-playable cells and empty slots only when wrap is off. It stops at the first
    /// cell holding a disabled jewel, swaps the two matrix entries and starts a fall toward that
    /// cell.
    /// </summary>
    private bool fallDownIsEnable()
    {
        // Special bonus fall behaviour
        if (_iExtra == (int)Game.ExtrasModifier.one_extra_cage_level
            || _iExtra == (int)Game.ExtrasModifier.two_extras_cage_level
            || _iExtra == (int)Game.ExtrasModifier.three_extras_cage_level
            || _iBonus == (int)Game.BonusModifier.cage_bonus
            || _iBonus == (int)Game.BonusModifier.cage_two_level_bonus
            || _iBonus == (int)Game.BonusModifier.cage_three_level_bonus 
            || IsBlocked())
        {
            return false;
        }

        int tempX = _iX;
        int tempY = _iY - _confGame._iDefIntVal;

        // _iStartValue is the lowest row the scan reaches.
        for (int i = tempY; i >= _confGame._iStartValue; i--)
        {
            if (!_gameController.isPossiblePosX(tempX))
            {
                continue;
            }
            if (!_gameController.isPossiblePosY(i))
            {
                continue;
            }
            if (!_gameController.isPossibleGamePosition(tempX, i))
            {
                if (_gameController.enableWrap())
                    break;
                else continue;
            }
            if (_gameController.getAllJewels()[tempX, i] == null)
            {
                if (_gameController.enableWrap())
                    break;
                else continue;
            }
            else if (_gameController.getAllJewels()[tempX, i].isEnable())
            {
                // An enabled jewel below blocks the column: with wrap the scan ends and the side
                // falls are tried, and without wrap there is no fall at all.
                if (_gameController.enableWrap())
                    break;
                else return false;
            }

            // Swap
            _gameController.ChangeSwapMatrix(_iX, _iY, tempX, i);
            // The destination is read for the cell found, and the fall starts from the jewel's
            // current transform position.
            fallProperty(_gameController.GetTargetPosition(tempX, i));
            startFall();
            _bPlay = true;
            _bFallDown = true;

            return true;
        }

        // Reached when the straight scan found no disabled cell or stopped early in wrap mode.
        _bFallDown = false;

        // Each jewel counts itself into the side-check counter once until reset, whatever the side
        // tests return.
        if (!_bLocalSideChecker && _gameController.EnableSideFall())
        {
            _gameController._iTotalJewelSideCheck++;
            _bLocalSideChecker = true;
        }

        // Diagonal falls happen only in wrap mode; left is tried before right, and both use the
        // slower diagonal speed.
        if (_gameController.enableWrap())
        {
            tempX = _iX;
            tempY = _iY - _confGame._iDefIntVal;

            // Left fall down
            if (fallDownSideIsEnable(tempX - _confGame._iDefIntVal, tempY))
            {
                tempX -= _confGame._iDefIntVal;
                _bMoreSpeed = true;
            }
            else if (fallDownSideIsEnable(tempX + _confGame._iDefIntVal, tempY)) // Fall right down
            {
                tempX += _confGame._iDefIntVal;
                _bMoreSpeed = true;
            }
            else return false;

            // Swap
            _gameController.ChangeSwapMatrix(_iX, _iY, tempX, tempY);
            fallProperty(_gameController.GetTargetPosition(tempX, tempY));
            startFall();

            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Checks a diagonal target one column over and one row down: it must be on the board, playable
    /// and hold a disabled jewel. The later tests look at the target column in this jewel's row
    /// (_iY) and in the row above the target (_iy + 1) to decide whether the move goes ahead.
    /// </summary>
    private bool fallDownSideIsEnable(int _ix, int _iy)
    {
        if(!_gameController.isPossiblePosX(_ix))
        {
            return false;
        }

        if(!_gameController.isPossiblePosY(_iy))
        {
            return false;
        }

        if (!_gameController.isPossibleGamePosition(_ix,_iy))
        {
            return false;
        }

        if (_gameController.getAllJewels()[_ix, _iy] == null)
        {
            return false;
        }
        else if (_gameController.getAllJewels()[_ix, _iy].isEnable())
        {
            return false;
        }

        // The move is allowed when the cell above the target exists and the cell in this jewel's
        // row of that column holds an unblocked, enabled jewel that IsBonusOrExtra reports. The
        // following branches refuse it while that cell holds an unblocked jewel, and it is allowed
        // otherwise.
        if (_gameController.isPossiblePosX(_ix) && _gameController.isPossiblePosY(_iy + 1) && 
            _gameController.getAllJewels()[_ix, _iy + 1] != null && !_gameController.getAllJewels()[_ix, _iY].IsBlocked()
            && _gameController.IsBonusOrExtra(_ix, _iY) 
            && _gameController.getAllJewels()[_ix, _iY].isEnable())
        {
            return true;
        }
        else if (_gameController.isPossiblePosY(_iy + 1) && _gameController.getAllJewels()[_ix, _iy + 1] != null && !_gameController.getAllJewels()[_ix, _iY].IsBlocked())
        {
            return false;
        }
        else if (_gameController.isPossiblePosX(_ix) && _gameController.getAllJewels()[_ix, _iY] != null && !_gameController.getAllJewels()[_ix, _iY].IsBlocked() && _gameController.getAllJewels()[_ix, _iY].isEnable())
        {
            return false;
        }
        else if (_gameController.isPossiblePosX(_ix) && _gameController.getAllJewels()[_ix, _iY] != null && !_gameController.getAllJewels()[_ix, _iY].IsBlocked() && _gameController.getAllJewels()[_ix, _iY].isEnable())
        {
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// Only fairy-bonus jewels climb. The candidates are the cell straight above, then up-right,
    /// then up-left, and the first one checkEscaperUp accepts is swapped with this jewel.
    /// </summary>
    public bool swapEscaperUp()
    {
        if (_iBonus != (int)Game.BonusModifier.fairy_bonus)
            return false;

        int tmpX;
        int tmpY;

        // Rise up in the middle
        tmpX = _iX;
        tmpY = _iY + 1;

        // Swap action
        if (checkEscaperUp(tmpX, tmpY))
            return true;

        // Swap action
        if (checkEscaperUp(tmpX + 1, tmpY))
            return true;

        // Swap action
        if (checkEscaperUp(tmpX - 1, tmpY))
            return true;

        return false;
    }

    /// <summary>
    /// Accepts an enabled jewel in a playable cell that is neither a fairy nor a bonus or extra,
    /// and starts a rise in which the two jewels trade places. Nothing happens during the happy
    /// moment. When the target row is off the board at or above _iTOTAL_ROWS, callGameOver is made
    /// instead.
    /// </summary>
    private bool checkEscaperUp(int _iTmpX, int _iTmpY)
    {
        if (!_gameController.isEnableHappyMoment() && _gameController.isPossiblePosX(_iTmpX))
        {
            if (_gameController.isPossiblePosY(_iTmpY))
            {
                if (_gameController.isPossibleGamePosition(_iTmpX, _iTmpY))
                {
                    if (_gameController.getAllJewels()[_iTmpX, _iTmpY] != null)
                    {
                        if (_gameController.getAllJewels()[_iTmpX, _iTmpY].isEnable())
                        {
                            if (_gameController.getAllJewels()[_iTmpX, _iTmpY]._iBonus != (int)Game.BonusModifier.fairy_bonus
                                && !_gameController.IsBonusOrExtra(_iTmpX, _iTmpY))
                            {
                                // Property
                                riseProperty(_gameController.GetTargetPosition(_iTmpX, _iTmpY));
                                // Both destinations are read before ChangeSwapMatrix, so each
                                // jewel heads for the other's current cell.
                                _gameController.getAllJewels()[_iTmpX, _iTmpY].riseProperty(_gameController.GetTargetPosition(_iX, _iY));
                                // Start action
                                startRise();
                                _gameController.getAllJewels()[_iTmpX, _iTmpY].startRise();
                                _gameController.ChangeSwapMatrix(_iX, _iY, _iTmpX, _iTmpY);

                                return true;
                            }
                        }
                    }
                }
            }
            else if (_iTmpY >= _gameController.getLevelProp()._iTOTAL_ROWS)
            {
                _gameController.callGameOver();
            }
        }

        return false;
    }

    /// <summary>
    /// Only a jewel at rest, in wait or activate, may take part in a rise.
    /// </summary>
    public bool isPossibleStateToRise()
    {
        if (_eActualState == JewelState.wait)
        {
            return true;
        }
        else if (_eActualState == JewelState.activate)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The guard keeps a repeated call from counting the jewel twice. The prepare method left the
    /// landing cell in _v3PositionStart, so that becomes the end and the entry point above the
    /// board becomes the start. One count moves from the waiting-to-respawn counter to the moving
    /// counter, and the controller's combo check flag is set.
    /// </summary>
    void startRespawn()
    {
        if(_eActualState == JewelState.respawn)
        {
            return;
        }

        playAnimation(_animations._Create);
        _gameController._iTotalMovingJewels++;
        _v3PositionEnd = _v3PositionStart;
        _v3PositionStart = _v3PositionActivate;
        _fJourneyLength = Vector3.Distance(_v3PositionStart, _v3PositionEnd);
        _fStartTime = Time.time;
        _gameController._iTotalJewelWaitingToRespawn--;
        _eActualState = JewelState.respawn;
        _gameController.setCheckCombo(true);
        _bRotationSpeed = false;

        _sprJewel.GetComponent<GlowRotation>().SetSpeed(0);
        this._sprJewel.transform.eulerAngles = Vector3.zero;

        _bPlay = true;
    }

    /// <summary>
    /// One hit removes one rope level while any remain and redraws the ropes. Only a rope-free
    /// jewel is destroyed: it is disabled, stripped to a plain jewel, flagged for respawn and
    /// counted in _iTotalJewelWaitingToRespawn. With _iExtra 2, it takes three hits: 2 to 1, 1 to
    /// 0, then destruction.
    /// </summary>
    public void destroyJewel()
    {
        if (_bIsProtected)
        {
            return;
        }

        if (_iExtra > 0)
        {
            _iExtra--;
            UpdateRopeObject();
        }
        else
        {
            // Integer Random.Range excludes its upper bound, so the index spans the whole sound
            // array.
            playAudio(_sounds._destroyJewel[Random.Range(0, _sounds._destroyJewel.Length)]);
            
            stopGlowAnim();
            setEnable(false);

            _iScoreMultiplicator = 1;

            _iBonus = (int) Game.BonusModifier.normal;
            _iExtra = (int)Game.ExtrasModifier.normal;

            _bMoreSpeed = false;
            _bRespawn = true;
            _bRotationSpeed = false;
            _gameController._iTotalJewelWaitingToRespawn++;

            _sprJewel.GetComponent<GlowRotation>().SetSpeed(0);
            _sprJewel.transform.eulerAngles = Vector3.zero;
            _sprJewel.scale = Vector3.one;
            _sprJewel.transform.localScale = Vector3.one;
            _sprJewel.transform.localPosition = new Vector3(0.0f, 0.0f, -2.0f);
        }
    }

    /// <summary>
    /// Each hit lowers _iBonus by one enum step and redraws the box for the level it lands on, with
    /// a particle burst on landing at the first or second level. When the value drops below the box
    /// levels, the jewel is destroyed like a plain one and queued for respawn. The jewel sprite is
    /// hidden on every hit and the box sound always plays; activateJewel shows the sprite again.
    /// </summary>
    public void DestroyBox()
    {
        if (_bIsProtected)
        {
            return;
        }
        
        _iBonus--;

        _components._goSprJewel.SetActive(false);
        
        if (_iBonus == (int)Game.BonusModifier.cage_bonus)
        {
            _components._goBoxLevel1.SetActive(true);
            _components._goBoxLevel2.SetActive(false);
            _components._goBoxLevel3.SetActive(false);
            _psBox2.Play();
        }
        else if (_iBonus == (int)Game.BonusModifier.cage_two_level_bonus)
        {
            _components._goBoxLevel1.SetActive(true);
            _components._goBoxLevel2.SetActive(true);
            _components._goBoxLevel3.SetActive(false);
            _psBox3.Play();
        }
        else if (_iBonus == (int)Game.BonusModifier.cage_three_level_bonus)
        {
            _components._goBoxLevel1.SetActive(true);
            _components._goBoxLevel2.SetActive(true);
            _components._goBoxLevel3.SetActive(true);
        }
        else
        {
            _components._goBoxLevel1.SetActive(false);
            _components._goBoxLevel2.SetActive(false);
            _components._goBoxLevel3.SetActive(false);

            _psBox1a.Play();
            _psBox1b.Play();

            transform.eulerAngles = Vector3.zero;

            stopGlowAnim();
            setEnable(false);

            _iScoreMultiplicator = 1;

            _iBonus = (int)Game.BonusModifier.normal;
            _iExtra = (int)Game.ExtrasModifier.normal;

            _bMoreSpeed = false;
            _bRespawn = true;
            _bRotationSpeed = false;
            _gameController._iTotalJewelWaitingToRespawn++;

            _sprJewel.GetComponent<GlowRotation>().SetSpeed(0);
            _sprJewel.transform.eulerAngles = Vector3.zero;
            _sprJewel.transform.localScale = Vector3.one;
            _sprJewel.scale = Vector3.one;
            _sprJewel.transform.localPosition = new Vector3(0.0f, 0.0f, -2.0f);
        }

        playAudio(_sounds._boxAudio);
    }

    #region RESPAWNPOSITIONS

    /// <summary>
    /// Claims a cell for this respawning jewel. The first choice is any top-row cell, row
    /// _iTOTAL_ROWS − 1, that holds a disabled jewel, scanning columns upward from _iStartValue;
    /// the jewel then enters from one row above the board.
    /// </summary>
    public bool prepareNewPositionWithoutWrap()
    {
        int iY = _gameController.getLevelProp()._iTOTAL_ROWS - 1;

        // Get lower lvl column
        for (int i = _confGame._iStartValue;i < _gameController.getLevelProp()._iTOTAL_COLS;i++)
        {
            if (_gameController.getAllJewels()[i, iY]==null)
            {
                continue;
            }
            else if(_gameController.getAllJewels()[i,iY].isEnable())
            {
                continue;
            }

            // The colour count sets the type range, and integer Random.Range excludes the max:
            // with 5 colours and a start of 0 the type is 0 to 4, and during the happy moment, if
            // 5 is below upper_limit_colors, it is 0 to 5.
            if (_gameController.isEnableHappyMoment())
            {
                if (_gameController.getLevelProp()._iTotalColors < (int) Game.ColorsModifier.upper_limit_colors)
                {
                    _iType = Random.Range(_confGame._iStartValue, _gameController.getLevelProp()._iTotalColors + 1);
                }
                else
                {
                    _iType = Random.Range(_confGame._iStartValue, _gameController.getLevelProp()._iTotalColors);
                }
            }
            else
            {
                _iType = Random.Range(_confGame._iStartValue, _gameController.getLevelProp()._iTotalColors);
            }

            // A downfall item is made instead of a plain jewel while the controller allows adding
            // one.
            if (_gameController.isEnableAddDownfall())
            {
                _iBonus = (int)Game.BonusModifier.downfall_bonus;
            }
            else
            {
                _iBonus = (int)Game.BonusModifier.normal;
            }

            if (_gameController.getAllJewels()[i, iY].isEnable())
            {
                continue;
            }

			// Swapping the matrix entries gives this jewel the claimed slot and gives its old slot
			// to the disabled jewel found there. _v3PositionStart holds the landing cell until
			// startRespawn turns it into the end point.
			_gameController.ChangeSwapMatrix(_iX, _iY, i, iY);
			_v3PositionActivate = _gameController.getActivatePosition(i, _gameController.getLevelProp()._iTOTAL_ROWS);
            _v3PositionStart = _gameController.GetTargetPosition(i, iY);

			activateJewel(i, iY, _iType, _iBonus, _iExtra);

            return true;
        }

        // Get first free fall
        for (int j = _confGame._iStartValue; j < _gameController.getLevelProp()._iTOTAL_COLS; j++)
        {
            // The second choice serves columns whose top cell is not playable. Walking down from
            // the top, it stops at a playable cell above the current row or at an enabled jewel,
            // and otherwise spawns into the first cell below that holds a disabled jewel.
            for (int i = _gameController.getLevelProp()._iTOTAL_ROWS - 2; i >= 0; i--)
            {
                if (!_gameController.isPossiblePosY(i + 1))
                {
                    continue;
                }

                if (_gameController.isPossibleGamePosition(j, i + 1))
                {
                    break;
                }
                else if (_gameController.isPossibleGamePosition(j, i + 1))
                {
                    if (_gameController.getAllJewels()[j, i + 1] != null)
                    {
                        if (_gameController.getAllJewels()[j, i + 1].isEnable())
                        {
                            break;
                        }
                    }
                }
                else
                {
                    if (_gameController.getAllJewels()[j, i] == null)
                    {
                        continue;
                    }
                    else if (_gameController.getAllJewels()[j, i].isEnable())
                    {
                        break;
                    }

                    if (_gameController.isEnableHappyMoment())
                    {
                        if (_gameController.getLevelProp()._iTotalColors < (int)Game.ColorsModifier.upper_limit_colors)
                        {
                            _iType = Random.Range(_confGame._iStartValue, _gameController.getLevelProp()._iTotalColors + 1);
                        }
                        else
                        {
                            _iType = Random.Range(_confGame._iStartValue, _gameController.getLevelProp()._iTotalColors);
                        }
                    }
                    else
                    {
                        _iType = Random.Range(_confGame._iStartValue, _gameController.getLevelProp()._iTotalColors);
                    }

                    if (_gameController.isEnableAddDownfall())
                    {
                        _iBonus = (int)Game.BonusModifier.downfall_bonus;
                    }
                    else
                    {
                        _iBonus = (int)Game.BonusModifier.normal;
                    }

                    if (_gameController.getAllJewels()[j, i].isEnable())
                    {
                        continue;
                    }

					_gameController.ChangeSwapMatrix(_iX, _iY, j, i);
					// The entry point is two rows above the claimed cell, above the non-playable
					// cell over it.
					_v3PositionActivate = _gameController.getActivatePosition(j, i + 2);
			        _v3PositionStart = _gameController.GetTargetPosition(j, i);
					activateJewel(j, i, _iType, _iBonus, _iExtra);
					return true;

                }
            }
        }

        // Returning false leaves the jewel waiting, and respawnJewel tries again next frame.
        return false;
    }

    /// <summary>
    /// In wrap mode a respawn enters only through the top row, with the same column scan, colour
    /// range and downfall rule as the first pass of the non-wrap method.
    /// </summary>
    public bool prepareNewPositionWithWrap()
    {
        int iY = _gameController.getLevelProp()._iTOTAL_ROWS - 1;

        // Get lower lvl column
        for (int i = _confGame._iStartValue; i < _gameController.getLevelProp()._iTOTAL_COLS; i++)
        {
            if(_gameController.getAllJewels()[i, iY]==null)
            {
                continue;
            }
            else if(_gameController.getAllJewels()[i,iY].isEnable())
            {
                continue;
            }

            if (_gameController.isEnableHappyMoment())
            {
                if (_gameController.getLevelProp()._iTotalColors < (int)Game.ColorsModifier.upper_limit_colors)
                {
                    _iType = Random.Range(_confGame._iStartValue, _gameController.getLevelProp()._iTotalColors + 1);
                }
                else
                {
                    _iType = Random.Range(_confGame._iStartValue, _gameController.getLevelProp()._iTotalColors);
                }
            }
            else
            {
                _iType = Random.Range(_confGame._iStartValue, _gameController.getLevelProp()._iTotalColors);
            }

            if (_gameController.isEnableAddDownfall())
            {
                _iBonus = (int)Game.BonusModifier.downfall_bonus;
            }
            else
            {
                _iBonus = (int)Game.BonusModifier.normal;
            }

            if (_gameController.getAllJewels()[i, iY].isEnable())
            {
                continue;
            }

            _gameController.ChangeSwapMatrix(_iX, _iY, i, iY);
            _v3PositionActivate = _gameController.getActivatePosition(i, _gameController.getLevelProp()._iTOTAL_ROWS);
	        _v3PositionStart = _gameController.GetTargetPosition(i, iY);
            activateJewel(i, iY, _iType, _iBonus, _iExtra);
            return true;
        }

        return false;
    }

    #endregion

    #region CREATE_JEWELS

    /// <summary>
    /// Fires the explosion effect at this jewel's cell and scores the multiplicator times the
    /// bomb's point value before turning the jewel into that bomb; a multiplicator of 3 scores
    /// three times BonusPoints.cross_bomb. The boolean passed after the points is true for an even
    /// column index. Any other bonus value does nothing.
    /// </summary>
    public void setBombByBonus(int _ibonus,bool _bHappy=false)
    {
        switch ((Game.BonusModifier)_ibonus)
        {
            case Game.BonusModifier.cross_bomb_bonus:
                {
                    _gameController.getAllExplosions()[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.downfall,
                    _gameController.getAllJewels()[_iX, _iY]._iType, true, getMultiplicator() * (int)Game.BonusPoints.cross_bomb,
                    (_iX % 2 == 0), true);
                    _gameController.GetSceneGame().incScore(getMultiplicator() * (int)Game.BonusPoints.cross_bomb);
                    setClassicBomb((int)Game.BonusModifier.cross_bomb_bonus, _bHappy);
                    break;
                }

            case Game.BonusModifier.vertical_bomb_bonus:
                {
                    _gameController.getAllExplosions()[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.downfall, 
                    _gameController.getAllJewels()[_iX, _iY]._iType, true, getMultiplicator() * (int) Game.BonusPoints.v_h_bombs, 
                    ( _iX % 2 == 0), true);
                    _gameController.GetSceneGame().incScore( getMultiplicator() * (int) Game.BonusPoints.v_h_bombs );
                    setVerticalBomb((int)Game.BonusModifier.vertical_bomb_bonus, _bHappy);
                    break;
                }

            case Game.BonusModifier.horizontal_bomb_bonus:
                {
                    _gameController.getAllExplosions()[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.downfall, 
                    _gameController.getAllJewels()[_iX, _iY]._iType, true, getMultiplicator() * (int) Game.BonusPoints.v_h_bombs, 
                    (_iX % 2 == 0), true);
                    _gameController.GetSceneGame().incScore( getMultiplicator() * (int) Game.BonusPoints.v_h_bombs);
                    setHorizontalBomb((int)Game.BonusModifier.horizontal_bomb_bonus, _bHappy);
                    break;
                }

            case Game.BonusModifier.spectrum_cross_bomb_bonus:
                {
                    _gameController.getAllExplosions()[_iX, _iY].playExplosion(JewelExplosion.ExplosionType.downfall, 
                    _gameController.getAllJewels()[_iX, _iY]._iType, true, getMultiplicator() * (int) Game.BonusPoints.spectrum_bomb, 
                    (_iX % 2 == 0), true);
                    _gameController.GetSceneGame().incScore( getMultiplicator() * (int) Game.BonusPoints.spectrum_bomb );
                    setSpectrumBomb((int)Game.BonusModifier.spectrum_cross_bomb_bonus);
                    break;
                }
        }
    }


    /// <summary>
    /// The same bomb conversions as setBombByBonus, but with no explosion and no score.
    /// </summary>
    public void setBombBonusSpecialSpektrum(int _ibonus, bool _bHappy = false)
    {
        switch ((Game.BonusModifier)_ibonus)
        {
            case Game.BonusModifier.cross_bomb_bonus:
                {
                    setClassicBomb((int)Game.BonusModifier.cross_bomb_bonus, _bHappy);
                    break;
                }

            case Game.BonusModifier.vertical_bomb_bonus:
                {
                    setVerticalBomb((int)Game.BonusModifier.vertical_bomb_bonus, _bHappy);
                    break;
                }

            case Game.BonusModifier.horizontal_bomb_bonus:
                {
                    setHorizontalBomb((int)Game.BonusModifier.horizontal_bomb_bonus, _bHappy);
                    break;
                }

            case Game.BonusModifier.spectrum_cross_bomb_bonus:
                {
                    setSpectrumBomb((int)Game.BonusModifier.spectrum_cross_bomb_bonus);
                    break;
                }
        }
    }

    /// <summary>
    /// The bomb sprite is set before the guard, so a jewel that already has a bonus gets the sprite
    /// but keeps its bonus unless _bHappy lifts the plain-jewel rule. On success the frame counter
    /// is reset, a random creation sound plays and the glow starts.
    /// </summary>
    public void setVerticalBomb(int _ibonus, bool _bHappy=false)
    {
        setBombSprite(_confGame._sGameObjectVerticalBomb, _iType, _iActualAnimationFrame);
        _sprJewel.GetComponent<GlowRotation>().SetSpeed(0);
        _sprJewel.transform.eulerAngles = Vector3.zero;
        
        if (!_bHappy)
        {
        if (_iBonus != (int) Game.BonusModifier.normal)
            return;
        }

        _iBonus = _ibonus;
        _iActualAnimationFrame = 0;

        playAudio(_sounds._createBomb[Random.Range(0, _sounds._createBomb.Length)]);
        playGlowAnimation();
    }

    /// <summary>
    /// Horizontal counterpart of setVerticalBomb, with the same guard, sound and glow.
    /// </summary>
    public void setHorizontalBomb(int _ibonus,bool _bHappy=false)
    {
        setBombSprite(_confGame._sGameObjectHorizontalBomb, _iType, _iActualAnimationFrame);
        _sprJewel.GetComponent<GlowRotation>().SetSpeed(0);
        _sprJewel.transform.eulerAngles = Vector3.zero;

        if (!_bHappy)
        {
            if (_iBonus != (int)Game.BonusModifier.normal)
                return;
        }

        _iBonus = _ibonus;
        _iActualAnimationFrame = 0;

        playAudio(_sounds._createBomb[Random.Range(0, _sounds._createBomb.Length)]);
        playGlowAnimation();
    }

    /// <summary>
    /// A classic bomb spins with glow rotation speed -1 and keeps its frame counter; otherwise it
    /// follows setVerticalBomb.
    /// </summary>
    public void setClassicBomb(int _ibonus, bool _bHappy = false)
    {
        setBombSprite(_confGame._sGameObjectClassicBomb, _iType, _iActualAnimationFrame);
        _sprJewel.GetComponent<GlowRotation>().SetSpeed(-1);

        if (!_bHappy)
        {
            if (_iBonus != (int)Game.BonusModifier.normal)
                return;
        }

        _iBonus = _ibonus;
        
        playAudio(_sounds._createBomb[Random.Range(0, _sounds._createBomb.Length)]);
        playGlowAnimation();
    }

    /// <summary>
    /// A spectrum bomb has no happy override, and its type becomes a random 100 to 999 in place of
    /// a colour, so its sprite name is not built from the type.
    /// </summary>
    public void setSpectrumBomb(int _ibonus)
    {
        // Only spectrum
        setSprite(_confGame._sGameObjectSpectrumcBomb);

        _sprJewel.GetComponent<GlowRotation>().SetSpeed(-1);

        if (_iBonus != (int)Game.BonusModifier.normal)
            return;

        _iType = Random.Range(100, 1000);
        _iBonus = _ibonus;

        playAudio(_sounds._createBomb[Random.Range(0, _sounds._createBomb.Length)]);
        playGlowAnimation();
    }

    /// <summary>
    /// Only a plain jewel becomes an escaper. The bonus is set at once, while
    /// updateEcaperCreateAnim runs the two-step scale animation that swaps in the escaper sprite.
    /// </summary>
    public void setEscapeObject(int _ibonus)
    {
        if (_iBonus != (int)Game.BonusModifier.normal)
            return;

        _eActualState = JewelState.escaperScaleDown;
        playAnimation(_animations._EscapeStep1);
        _iBonus = _ibonus;
    }

    /// <summary>
    /// Each step waits for the current clip to finish. The moving counter goes up when the second
    /// clip starts and down when it ends, so the controller sees the jewel as moving during that
    /// step only.
    /// </summary>
    private void updateEcaperCreateAnim()
    {
        if (_eActualState == JewelState.escaperScaleDown)
        {
            if (_animation.isPlaying)
                return;

            _gameController._iTotalMovingJewels++;

            _eActualState = JewelState.escaperScaleUp;
            setSprite(_confGame._sGameObjectEscape, _iType);
            playAnimation(_animations._EscapeStep2);
        }
        else if (_eActualState == JewelState.escaperScaleUp)
        {
            if (_animation.isPlaying)
                return;

            _gameController._iTotalMovingJewels--;

            _eActualState = JewelState.wait;
        }
    }

    /// <summary>
    /// _bLocalCall skips the plain-jewel guard, as activateJewel does for respawned downfall items,
    /// and the type becomes a random 100 to 999.
    /// </summary>
    public void setDownfallObject(int _ibonus, bool _bLocalCall = false)
    {
        if (!_bLocalCall)
        { 
            if (_iBonus != (int)Game.BonusModifier.normal)
                return;
        }

        _iType = Random.Range(100, 1000);
        _iBonus = _ibonus;

        setSprite(_confGame._sGameObjectDownfall);

        _sprJewel.GetComponent<GlowRotation>().SetSpeed(0);
        _sprJewel.transform.eulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Turns the jewel into a box whose level comes from the bonus: the jewel sprite is hidden and
    /// box objects 1 to n are shown. A bonus outside the three box levels hides the sprite but
    /// shows no box.
    /// </summary>
    public void SetBoxObject(int _ibonus, bool _bLocalCall = false)
    {
        if (!_bLocalCall)
        {
            if (_iBonus != (int)Game.BonusModifier.normal)
                return;
        }

        _iType = Random.Range(100, 1000);
        _iBonus = _ibonus;

        _components._goSprJewel.SetActive(false);
        
        if (_iBonus == (int)Game.BonusModifier.cage_bonus)
        {
            _components._goBoxLevel1.SetActive(true);
            _components._goBoxLevel2.SetActive(false);
            _components._goBoxLevel3.SetActive(false);
        }
        else if (_iBonus == (int)Game.BonusModifier.cage_two_level_bonus)
        {
            _components._goBoxLevel1.SetActive(true);
            _components._goBoxLevel2.SetActive(true);
            _components._goBoxLevel3.SetActive(false);
        }
        else if (_iBonus == (int)Game.BonusModifier.cage_three_level_bonus)
        {
            _components._goBoxLevel1.SetActive(true);
            _components._goBoxLevel2.SetActive(true);
            _components._goBoxLevel3.SetActive(true);
        }
    }
    #endregion

    #region EXTRAS_MODIFIER

    /// <summary>
    /// Sets rope levels without effects or sound, and unless _bLocalCall is set, only a jewel
    /// without extras accepts it. Ropes 1 to n are shown for levels one to three, and zero or less
    /// hides them all.
    /// </summary>
    public void SetRopeObject(int extra, bool _bLocalCall = false)
    {
        if (!_bLocalCall)
        {
            if (_iExtra != (int)Game.ExtrasModifier.normal)
                return;
        }

        _iExtra = extra;

        if (_iExtra > 0)
        {
            if (_iExtra == (int)Game.ExtrasModifier.one_extra_cage_level)
            {
                _components._goRopeLevel1.SetActive(true);
                _components._goRopeLevel2.SetActive(false);
                _components._goRopeLevel3.SetActive(false);
            }
            else if (_iExtra == (int)Game.ExtrasModifier.two_extras_cage_level)
            {
                _components._goRopeLevel1.SetActive(true);
                _components._goRopeLevel2.SetActive(true);
                _components._goRopeLevel3.SetActive(false);
            }
            else if (_iExtra == (int)Game.ExtrasModifier.three_extras_cage_level)
            {
                _components._goRopeLevel1.SetActive(true);
                _components._goRopeLevel2.SetActive(true);
                _components._goRopeLevel3.SetActive(true);
            }

        }
        else
        {
            _components._goRopeLevel1.SetActive(false);
            _components._goRopeLevel2.SetActive(false);
            _components._goRopeLevel3.SetActive(false);
        }

    }
    /// <summary>
    /// Redraws the ropes after destroyJewel has removed a level, and plays the break effect for the
    /// level reached: _psCage2 when one level is left, the four _psCage3 systems when two remain,
    /// and the _psCage1 pair when the last one is gone.
    /// </summary>
    public void UpdateRopeObject()
    {
        if (_bIsProtected)
        {
            return;
        }

        if (_iExtra > 0)
        {
            if (_iExtra == (int)Game.ExtrasModifier.one_extra_cage_level)
            {
                _components._goRopeLevel1.SetActive(true);
                _components._goRopeLevel2.SetActive(false);
                _components._goRopeLevel3.SetActive(false);
                _psCage2.Play();
            }
            else if (_iExtra == (int)Game.ExtrasModifier.two_extras_cage_level)
            {
                _components._goRopeLevel1.SetActive(true);
                _components._goRopeLevel2.SetActive(true);
                _components._goRopeLevel3.SetActive(false);
                _psCage3a.Play();
                _psCage3b.Play();
                _psCage3c.Play();
                _psCage3d.Play();
            }
            else if (_iExtra == (int)Game.ExtrasModifier.three_extras_cage_level)
            {
                _components._goRopeLevel1.SetActive(true);
                _components._goRopeLevel2.SetActive(true);
                _components._goRopeLevel3.SetActive(true);
            }
        }
        else
        {
            _components._goRopeLevel1.SetActive(false);
            _components._goRopeLevel2.SetActive(false);
            _components._goRopeLevel3.SetActive(false);
            _psCage1a.Play();
            _psCage1b.Play();
        }

        playAudio(_sounds._cageAudio);
    }

    /// <summary>
    /// Shows the destroy-booster object with the jewel at unit scale, and plays one of the two
    /// booster clips chosen by destroy.
    /// </summary>
    public void DestroyBoosterAnim(bool destroy)
    {
        transform.localScale = Vector3.one;

        _components._goDestroyBooster.SetActive(true);
        if (destroy)
        {
            playAnimation(_animations._DestroyBooster);
        }
        else
        {
            playAnimation(_animations._DestroyBooster2);
        }
        
    }

    #endregion

    // For bomb spine version
    public void ClassicBombScale()
    {
        // Starts the classic-bomb clip and turns on the spin that updateClassicBomb ties to the
        // sprite's scale.
        _bRotationSpeed = true;
        transform.localScale = Vector3.one;
        playAnimation(_animations._ClassicBomb);
    }

    // For bomb spine version
    public void updateClassicBomb()
    {
        // The spin speed follows the shrinking sprite scale: at scale 0.6 it is -3, at 0.2 it is
        // -1. Once the scale reaches zero, the spin stops, the rotation is reset and the jewel
        // returns to wait.
        if (_bRotationSpeed)
        {
            _sprJewel.GetComponent<GlowRotation>().SetSpeed(-_sprJewel.transform.localScale.x * 5);

            if (_sprJewel.transform.localScale.x <= 0)
            {
                _bRotationSpeed = false;
                _sprJewel.GetComponent<GlowRotation>().SetSpeed(0);
                _sprJewel.transform.eulerAngles = Vector3.zero;
                _eActualState = JewelState.wait;
            }
        }
    }

    #region SWAP_ACTIONS
    public void startSwap(bool _bSwapBack=false)
    {
        // swapProperty must be called first, since it sets the start, end and length this move
        // reads; _bSwapBack makes touchdown play on arrival.
        _bPlayAnimationAfterSwipe = _bSwapBack;
        _gameController._iTotalMovingJewels++;
        _fStartTime = Time.time;
        _eActualState = JewelState.swap;
    }

    public void swapProperty(Vector3 _v3EndPos)
    {
        _v3PositionStart = transform.position;
        _v3PositionEnd = _v3EndPos;
        // The journey length sets the swap's duration through _fSpeed in updateSwapJewel.
        _fJourneyLength = Vector3.Distance(_v3PositionStart, _v3PositionEnd);
    }

    #endregion

    public void startRise()
    {
        // A jewel that is already rising is not counted again; its rise restarts from now with the
        // latest property values.
        if (_eActualState != JewelState.escaperRise)
        {
            _gameController._iTotalMovingJewels++;
        }

        _fStartTime = Time.time;
        _eActualState = JewelState.escaperRise;
    }

    public void riseProperty(Vector3 _v3EndPos)
    {
        _v3PositionStart = transform.position;
        _v3PositionEnd = _v3EndPos;
        _v3RiseUpVector = _v3EndPos;
        _fJourneyLength = Vector3.Distance(_v3PositionStart, _v3PositionEnd);
    }

    #region FALL_ACTIONS
    private void startFall()
    {
        // _bLocalFallChecker sends updates to updateFallJewel and keeps updateJewelBehaviour from
        // starting another fall until this one lands.
        _bLocalFallChecker = true;
        _gameController._iTotalMovingJewels++;

        _fStartTime = Time.time;
        _eActualState = JewelState.fall;

        playAnimation(_animations._Fall);

        // A plain jewel gets its normal type sprite, while a jewel with a bonus or extra keeps its
        // own.
        if (_iBonus == (int)Game.BonusModifier.normal && _iExtra == (int)Game.ExtrasModifier.normal)
        {
            setSprite(_confGame._sGameObjectName, _iType);
        }
    }

   private void fallProperty(Vector3 _v3EndPos)
    {
        _v3PositionStart = transform.position;
        _v3PositionEnd = _v3EndPos;
        _fJourneyLength = Vector3.Distance(_v3PositionStart, _v3PositionEnd);
    }
    #endregion

    #region RESHUFFLE_ACTIONS

    public void startReshuffle(int _iX_, int _iY_)
    {
        // Only enabled jewels join a reshuffle, and reshuffleProperty must already have set the
        // bag and final positions. The new cell is stored and applied when the jewel leaves the
        // bag. Each jewel gets its own random arc side and a leg time of 0.4 to 0.7 s, which the
        // board leg reuses.
        if (!isEnable())
        {
            return;
        }

        _bLeft = (Random.Range(0, 100) % 2 == 0);
        _fStartTime = Time.time;

        _iNewX = _iX_;
        _iNewY = _iY_;

        _fJourneyTime = Random.Range(0.4f, 0.7f);
        _eActualState = JewelState.reshuffle_go_to_bag;
        _gameController._iTotalMovingJewels++;
    }

    void startReshuffleShowJewel()
    {
        // Second leg, from wherever the jewel waited in the bag to the stored target. The matrix
        // entry moves to the new cell now, and a second moving count is added, which
        // updateReshuffleJewel releases together with the first.
        _bLeft = (Random.Range(0, 100) % 2 == 0);
        _fStartTime = Time.time;
        _gameController._iTotalMovingJewels++;

        _v3PositionStart = transform.position;
        _v3PositionEnd = _v3ReshuffleTarget;

        _gameController.ChangeSwapMatrix(_iX, _iY, _iNewX, _iNewY);
        
        playAnimation(_animations._Create);
    }

    public void reshuffleProperty(Vector3 _v3BagPos, Vector3 _v3EndPos)
    {
        // The start is the current position and the bag is the first leg's end, while _v3EndPos is
        // kept for the second leg.
        _v3PositionStart = transform.position;
        _v3PositionEnd = _v3BagPos;
        _v3ReshuffleTarget = _v3EndPos;
    }
    #endregion

    #region DOWNFALL_ACTIONS

    public void startDownfallRecevive()
    {
        // A repeated call during the trip is ignored, so the moving counter goes up only once; the
        // bonus is cleared as the trip begins.
        if (_eActualState == JewelState.downfallTravel)
        {
            return;
        }

        _bLeft = (Random.Range(0, 100) % 2 == 0);  

        _components._goSprGlow2.SetActive(false);

        _iBonus = (int)Game.BonusModifier.normal;
        _fStartTime = Time.time;
        _fJourneyTime = 0.7f;
        _gameController._iTotalMovingJewels++;
        _eActualState = JewelState.downfallTravel;
    }

    public void downfallReceiveProperty(Vector3 _v3EndPos)
    {
        // Both ends sit at z -5, so only x and y come from the transform and the target.
        _v3PositionStart = new Vector3(transform.position.x, transform.position.y, -5f);
        _v3PositionEnd = new Vector3(_v3EndPos.x, _v3EndPos.y, -5f);
    }

    #endregion

    #region SETTERS

    public void setEnable(bool _enable)
    {
        // The collider, the sprite renderer and _bEnable always change together; the glow renderer
        // and child objects are left as they are.
        _bEnable          = _collider.enabled = _renderer.enabled = _enable;
    }
    
    public void setProtected(bool _bProtected)
    {
        _bIsProtected = _bProtected;
    }

    #endregion

    #region GETTERS

    public bool isEnable()
    {
        return _bEnable;
    }

    public bool IsBlocked()
    {
        return _bBlocked;
    }

    public bool isProtected()
    {
        return _bIsProtected;
    }

    public void incMultiplicator(int _iValue)
    {
        // Changes the multiplier that setBombByBonus applies to bomb points.
        _iScoreMultiplicator += _iValue;
    }

    public void setMultiplicator(int _iValue)
    {
        _iScoreMultiplicator = _iValue;
    }

    public int getMultiplicator()
    {
        return _iScoreMultiplicator;
    }

    public void resetMultiplicator()
    {
        _iScoreMultiplicator = _confGame._iStartValue;
    }

    #endregion

    public void playAnimation(AnimationClip _clip, bool _bDeduct=false)
    {
        // _bDeduct lets a caller release one moving count at the moment the clip starts.
        if (_bDeduct)
        {
            _gameController._iTotalMovingJewels--;
        }

        // For bomb spine version
        if (_animation.IsPlaying("jewelRotateScaleDown") || _animation.IsPlaying("jewelRotateScaleUp"))
        {
            // A running rotate-scale clip is stopped and its rotation cleared, so the new clip
            // does not start tilted.
            _animation.Stop();
            transform.eulerAngles = Vector3.zero;
        }

        _animation.clip = _clip;
        _animation.Play();
    }

    private void playGlowAnimation()
    {
        // The glow starts from zero scale, and updateGlow drives it each frame while _bGlowAnim is
        // set.
        _bGlowAnim = true;
        _sprGlowJewel.transform.localScale = new Vector3(0, 0, 1);
        _rendererGlow.enabled = true;
    }

    private void updateGlow()
    {
        // Starting from zero rotation, the glow turns 5 degrees a frame and stops on the 37th
        // frame, when the angle passes 180. It grows 0.13 a frame while below 1.5, which takes 12
        // frames and ends at 1.56.
        _sprGlowJewel.transform.eulerAngles += new Vector3(0, 0, 5);

        if (_sprGlowJewel.transform.localScale.x < 1.5f)
        {
            _sprGlowJewel.transform.localScale += new Vector3(0.13f, 0.13f, 0);
        }

        if (_sprGlowJewel.transform.eulerAngles.z > 180f)
        {
            stopGlowAnim();
        }
    }

    private void stopGlowAnim()
    {
        _bGlowAnim = false;
        _sprGlowJewel.transform.localScale = new Vector3(0, 0, 1);
        _rendererGlow.enabled = false;
    }

    public void playAutohint()
    {
        playAnimation(_animations._Hint);
    }

    public bool isPlaying()
    {
        // The hint clip is not counted, so a jewel that is only hinting reads as idle.
        if (_animation.IsPlaying("jewelHint"))
        {
            return false;
        }

        return _animation.isPlaying;
    }

    public bool isPlaying(string _sName)
    {
        return _animation.IsPlaying(_sName);
    }

    /// <summary>
    /// Set jewel or bomb sprite
    /// </summary>
    private void setSprite(string _sName, int _iType)
    {
        // Sprite names are the config prefix with the type number appended.
        _sprJewel.SetSprite(_sName + _iType);
    }

    private void setSprite(string _sName)
    {
        _sprJewel.SetSprite(_sName);
    }

    /// <summary>
    /// Set jewel or bomb sprite
    /// </summary>
    private void setBombSprite(string _sName, int _iType, int _iFrame)
    {
        _sprJewel.SetSprite(_sName + _iType);
    }

    /// <summary>
    /// Set jewel or bomb sprite
    /// </summary>
    private void setSpectrumSprite(string _sName, int _iFrame)
    {
        _sprJewel.SetSprite(_sName + _iFrame);
    }

    public bool fallDown()
    {
        return _bFallDown;
    }

    public bool isRespawned()
    {
        return _bRespawn;
    }

    public bool isJewelOnBag()
    {
        return _eActualState == JewelState.reshuffle_wait_in_bag;
    }

    public bool isJewelOutBag()
    {
        return _eActualState == JewelState.reshuffle_go_to_board || _eActualState == JewelState.reshuffle_wait_in_bag;
    }

    /// <summary>
    /// In case that there were a wrong impact while swapping check it on the on update
    /// </summary>
    private void disableProtection()
    {
        if (!_gameController._bGlobalProtection && _bIsProtected)
        {
            _bIsProtected = false;
        }
    }

    /// <summary>
    /// Check if jewel is ready to create jewel downfall
    /// </summary>
    public bool isReadyDownfall()
    {
        // Only a downfall item in row _iStartValue, the row where fall scans stop, is ready; the
        // flag is set as a side effect.
        if (_iBonus != (int)Game.BonusModifier.downfall_bonus)
        {
            return false;
        }

        if (_iY != _confGame._iStartValue)
        {
            return false;
        }

        _bReadyToDownfallGain = true;
        return true;
    }

    public void playAudio(AudioClip _clip)
    {
        // Plays only when the stored "music" preference is 0 and nothing else is playing; a clip
        // asked for during another is dropped, not queued.
        if (PlayerPrefs.GetInt("music") != 0 || _audioSource.isPlaying)
        {
            return;
        }

        _audioSource.clip = _clip;
        _audioSource.Play();
    }

    public void Activate()
    {
        transform.gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        transform.gameObject.SetActive(false);
    }

    public void PlayLastAnimationClip()
    {
        // Replays the clip captured by CheckLastAnimationClip; once a clip has been captured, the
        // flag stays set.
        if (!_bIsAnimated)
        {
            return;
        }

        playAnimation(_animLastClip);
    }

    public void CheckLastAnimationClip()
    {
        // Records a clip only while one is playing; otherwise the earlier capture is kept.
        if (_animation.isPlaying)
        {
            _animLastClip = _animation.clip;
            _bIsAnimated = true;
        }
    }

    public void SetSpriteAlpha(float a)
    {
        // Only the sprite's alpha changes, while its colour channels and the glow stay as they
        // are.
        var color = _sprJewel.color;
        color.a = a;
        _sprJewel.color = color;
    }
}
