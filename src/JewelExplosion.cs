/*
 * Plays one jewel's explosion: particle effects, a score popup and rune animations, chosen by
 * explosion type. Init stores the Game and GameConfig references, caches components from the
 * assigned GameObjects and hides the object. playExplosion then shows it, registers a running
 * explosion with Game, sets the star and effect start frames from the jewel type and starts the
 * effects for that type. Update calls updateAnimation to fade the score until the frame counter
 * reaches 6, when resetExplosion unregisters the explosion and arms the deactivate sequence.
 * updateDeactiveSeq waits each frame until the checked particle systems and both Animations have
 * stopped, then hides the object.
 */
using UnityEngine;
using System;
using System.Collections;
using TMPro;
using UnityEngine.Rendering;
using UnityEngine.UI;


public class JewelExplosion : MonoBehaviour
{
	//<summary>
	//Class to manage the explosions of the jewels
	//</summary>

	// Animation resources used to players the diferents explosions of the jewels
	public AnimExplInfo _animations = null;
	// Color resources used to change the color of the score
	public ParticlesColor _colors = null;
	//variable to check if the class is inited
	public bool		_bIsInited		=	false;
	/// <summary>
	/// True from playExplosion until resetExplosion. While it is true, Update advances the frame
	/// counter and further playExplosion calls are dropped, not queued.
	/// </summary>
	public bool		_bEnable		=	false;
	/// <summary>
	/// Set by resetExplosion. While it is set, updateAnimation does nothing and updateDeactiveSeq
	/// polls for the effects to end before hiding the object. A new playExplosion clears it.
	/// </summary>
	private bool _bDeactivateWasCalled = false;
	//variable to control the alpha about the score
	private float	_fAlpha			=	0.0f;
	//variable to control the time of each frame
	private float	_fDiff			=	0.0f;
	//varaible to control the actual frame of the explosion
	public int		_iActualFrame	=	0;
	private bool _bRepaint { get; set; }
	// Reference to gameobject
	public GameObject		_GameObject;
	// Reference to Background of dynamitt
	public GameObject		_goShockWave	=	null;
	// Reference to a star
	public GameObject		_goStars		=	null;
	// Reference to Explosion of a Jewel
	public GameObject		_goExplosionPS	=	null;
	/// <summary>
	/// Each of these objects needs a ParticleSystem. initComponents reads it once, and only the
	/// cached systems are used afterwards.
	/// </summary>
	public GameObject		_goExplosionClassic	=	null;
	public GameObject		_goExplosionVertical = null;
    public GameObject _goExplosionVerticalMulti1 = null;
    public GameObject _goExplosionVerticalMulti2 = null;
    public GameObject _goExplosionVerticalMulti3 = null;
    public GameObject		_goExplosionHorizontal	= null;
    public GameObject _goExplosionHorizontalMulti1 = null;
    public GameObject _goExplosionHorizontalMulti2 = null;
    public GameObject _goExplosionHorizontalMulti3 = null;
    public GameObject		_goSparksHorizontal = null;
	public GameObject		_goSparksVertical = null;
	public GameObject		_goSparksAround = null;
	// Reference to the score of the explosion
	public GameObject		_goScore =	null;
	/// <summary>
	/// The runes are hidden by scaling to (0,0,1), not by deactivating. Deactive, resetExplosion
	/// and the rune coroutines all do this.
	/// </summary>
	public GameObject		_goRune =	null;
	public GameObject		_goSpectrumRune =	null;
	// Animation to control the explosion 
	private Animation		_animation = null;
	/// <summary>
	/// _animationScore and _fntScore both come from _goScore.
	/// </summary>
	private Animation		_animationScore = null;
	private TextMeshPro		_fntScore = null;
	private ParticleSystem	_psShockWave = null;
	private ParticleSystem	_psExplosion = null;
	private ParticleSystem	_psStars = null;
	private ParticleSystem	_psExplosionClassic = null;
	private ParticleSystem	_psExplosionVertical = null;
    private ParticleSystem	_psExplosionVerticalMulti1 = null;
    private ParticleSystem _psExplosionVerticalMulti2 = null;
    private ParticleSystem _psExplosionVerticalMulti3 = null;
    private ParticleSystem	_psExplosionHorizontal = null;
    private ParticleSystem _psExplosionHorizontalMulti1 = null;
    private ParticleSystem _psExplosionHorizontalMulti2 = null;
    private ParticleSystem _psExplosionHorizontalMulti3 = null;
    private ParticleSystem	_psSparksHorizontal = null;
	private ParticleSystem	_psSparksVertical = null;
	private ParticleSystem	_psSparksAround = null;
	//reference to the game class to add and remove the explosions counter
	private Game        _scrGame;
	//reference to access the game variables
	private GameConfig	_confGame;
	// Color of background
	private Color		_cNewColor;
	// Second color of backgroun
	private Color		_cOldColor;
	// Color of text of scorescore
	private Color		_cNewScoreColor;

	//<summary>
	//Enum with the different explosions depending of the power
	//</summary>
	public enum ExplosionType
	{
		/// <summary>
		/// Implicit members count on from the previous value, so cross is 1, around 2, escaper 7,
		/// downfall 8 and cross_cross 10. classic, escaper, downfall and cross_cross have no branch
		/// in playExplosion and fall to its final else.
		/// </summary>
		classic         = 0,
		cross,
		around,
		doubleAround         = 3,
		vertical        = 4,
		horizontal      = 5,
		spectrum        = 6,
		escaper,
		downfall,
		cross_classic         = 9,
		cross_cross,
		multiHorizontal = 11,
		multiVertical = 12
	}


	/// <summary>
	/// The deactivate sequence runs before the enable check, so an explosion can still be hidden
	/// after resetExplosion clears _bEnable.
	/// </summary>
	void Update() {
			updateDeactiveSeq();
			if (!_bEnable) {
				return;
			}
			updateAnimation();
	}

	/// <summary>
	/// Returns on the first checked particle system or Animation that is still playing. Only when
	/// all of them have stopped does it hide the object. Hiding it also stops this component's
	/// Update.
	/// </summary>
	public void updateDeactiveSeq() {
		if (!_bDeactivateWasCalled) {
			return;
		}

		//if explosions classic or vertical or horizantal return
		if (_psExplosionClassic.isPlaying) {
			return;
		}
		else if (_psExplosionVertical.isPlaying) {
			return;
		}
        else if (_psExplosionVerticalMulti1.isPlaying)
        {
            return;
        }
        else if (_psExplosionVerticalMulti2.isPlaying)
        {
            return;
        }
        else if (_psExplosionVerticalMulti3.isPlaying)
        {
            return;
        }
        else if (_psExplosionHorizontal.isPlaying) {
			return;
		}
        else if (_psExplosionHorizontalMulti1.isPlaying)
        {
            return;
        }
        else if (_psExplosionHorizontalMulti2.isPlaying)
        {
            return;
        }
        else if (_psExplosionHorizontalMulti3.isPlaying)
        {
            return;
        }
        else if (_psSparksHorizontal.isPlaying)
        {
			return;
		}
		else if (_psSparksVertical.isPlaying) {
			return;
		}
		else if (_psSparksAround.isPlaying) {
			return;
		}
		else if (_psStars.isPlaying) {
			return;
		}
		if (_animationScore.isPlaying) {
			return;
		}
		if (_animation.isPlaying) {
			return;
		}

		// The flag is cleared before Deactive so the sequence does not run again when the object
		// is next activated.
		_bDeactivateWasCalled=false;
		Deactive();
	}

	//<summary>
	//Function to check if the class Jewel is initialized
	//</summary>
	public void Init(Game _game, GameConfig _configGame)
	{
			// The references are stored first because initVars reads _confGame. initComponents
			// must run before Deactive, which uses _animation.
			_scrGame	=	_game;
			_confGame	=	_configGame;

			initComponents();
			initVars();
			Deactive();
	}

	//<summary>
	//Function to init components
	//</summary>
	void initComponents()
	{
		// Every GameObject field read here must be assigned. A missing one ends initialization
		// with an exception, and _bIsInited stays false.
		_animation		= GetComponent<Animation>();
		_animationScore	= _goScore.GetComponent<Animation>();

		_fntScore	=	_goScore.GetComponent<TextMeshPro>();

		_psShockWave	= _goShockWave.GetComponent<ParticleSystem>();
		_psExplosion	= _goExplosionPS.GetComponent<ParticleSystem>();
		_psStars 		= _goStars.GetComponent<ParticleSystem>();
		_psExplosionClassic= _goExplosionClassic.GetComponent<ParticleSystem>();
		_psExplosionVertical= _goExplosionVertical.GetComponent<ParticleSystem>();
        _psExplosionVerticalMulti1 = _goExplosionVerticalMulti1.GetComponent<ParticleSystem>();
        _psExplosionVerticalMulti2 = _goExplosionVerticalMulti2.GetComponent<ParticleSystem>();
        _psExplosionVerticalMulti3 = _goExplosionVerticalMulti3.GetComponent<ParticleSystem>();
        _psExplosionHorizontal= _goExplosionHorizontal.GetComponent<ParticleSystem>();
        _psExplosionHorizontalMulti1 = _goExplosionHorizontalMulti1.GetComponent<ParticleSystem>();
        _psExplosionHorizontalMulti2 = _goExplosionHorizontalMulti2.GetComponent<ParticleSystem>();
        _psExplosionHorizontalMulti3 = _goExplosionHorizontalMulti3.GetComponent<ParticleSystem>();
        _psSparksHorizontal= _goSparksHorizontal.GetComponent<ParticleSystem>();
		_psSparksVertical= _goSparksVertical.GetComponent<ParticleSystem>();
		_psSparksAround= _goSparksAround.GetComponent<ParticleSystem>();
	}

	//<summary>
	//Function to init variables
	//</summary>
	void initVars()
	{
		// _fAlpha and _fDiff feed the step size in updateAnimation, _fAlpha - _fDiff.
		_fAlpha			= _confGame._iDefIntVal;
		_fDiff			= _confGame._iStartValue;
		_iActualFrame	= _confGame._iStartValue;
		_bIsInited		= true;
		// This is the object this component sits on. Active and Deactive toggle it.
		_GameObject = transform.gameObject;
	}

	/// <summary>
	/// Function to play explosion
	/// </summary>
	/// <param name="_eType">Type of explosion</param>
	/// <param name="_iType">Type of color, shape</param>
	/// <param name="_bPlayScore">true, play score</param>
	/// <param name="_iScore">score value to display</param>
	public void playExplosion(ExplosionType _eType,int _iType, bool _bPlayScore = true, int _iScore = 80, bool _bDown = false, bool normalExpl = true)
	{
		// Calls before Init are ignored, as are calls while an explosion is still enabled.
		if(!_bIsInited)
		{
			return;
		}
		if(_bEnable)return;
		// Clearing the flag stops a pending deactivate sequence from hiding the object during the
		// new explosion.
		_bDeactivateWasCalled = false;
		Active();
		//add running animation explosion
		_scrGame.AddRunningExplosion();
		//reset actual value
		_iActualFrame		= _confGame._iStartValue;
		_bEnable = true;

		if (normalExpl) {
			// frameOverTimeMultiplier 0 keeps the sheet from advancing, so startFrame alone fixes
			// the frame. _iType/7f sets it, for example _iType 3 gives about 0.43. Every sheet in
			// this class uses the same expression, so all effects of one explosion share a start
			// frame.
			var _texSheetStars = _psStars.textureSheetAnimation;
			_texSheetStars.frameOverTimeMultiplier = 0;
			_texSheetStars.startFrameMultiplier = 0;
			_texSheetStars.startFrame = new ParticleSystem.MinMaxCurve(_iType/7f);
			_psStars.Play();
		}

		//playScore
		if(_bPlayScore && _iScore>0)	
		{
			// The score popup is skipped when it is not requested or when _iScore is zero or
			// negative.
			playScore(_iType, _iScore, _bDown);
		}

		// around and doubleAround run the same code: classic burst plus sparks around.
		if (_eType == ExplosionType.around)
		{
			var _texSheetClassic = _psExplosionClassic.textureSheetAnimation;
			_texSheetClassic.frameOverTimeMultiplier = 0;
			_texSheetClassic.startFrameMultiplier = 0;
			_texSheetClassic.startFrame = new ParticleSystem.MinMaxCurve(_iType/7f);

			_psSparksAround.Play();
			_psExplosionClassic.Play();
		}

		else if (_eType == ExplosionType.doubleAround)
		{
			var _texSheetClassic = _psExplosionClassic.textureSheetAnimation;
			_texSheetClassic.frameOverTimeMultiplier = 0;
			_texSheetClassic.startFrameMultiplier = 0;
			_texSheetClassic.startFrame = new ParticleSystem.MinMaxCurve(_iType/7f);

			_psSparksAround.Play();
			_psExplosionClassic.Play();
		}

		else if (_eType == ExplosionType.vertical)
		{
			var _texSheetVertical = _psExplosionVertical.textureSheetAnimation;
			_texSheetVertical.frameOverTimeMultiplier = 0;
			_texSheetVertical.startFrameMultiplier = 0;
			_texSheetVertical.startFrame = new ParticleSystem.MinMaxCurve(_iType/7f);

			_psSparksVertical.Play();
			_psExplosionVertical.Play();
		}
        else if (_eType == ExplosionType.multiVertical)
        {
            // The multi types hand off to helpers that start three systems each.
            MultiVerticalExplosion(_iType);
        }
        else if (_eType == ExplosionType.horizontal)
		{
			var _texSheetHorizontal = _psExplosionHorizontal.textureSheetAnimation;
			_texSheetHorizontal.frameOverTimeMultiplier = 0;
			_texSheetHorizontal.startFrameMultiplier = 0;
			_texSheetHorizontal.startFrame = new ParticleSystem.MinMaxCurve(_iType/7f);

			_psSparksHorizontal.Play();
			_psExplosionHorizontal.Play();
		}
        else if (_eType == ExplosionType.multiHorizontal)
        {
            MultiHorizontalExplosion(_iType);
        }
        else if(_eType == ExplosionType.cross_classic)
		{
			//vertical
			var _texSheetVertical = _psExplosionVertical.textureSheetAnimation;
			_texSheetVertical.frameOverTimeMultiplier = 0;
			_texSheetVertical.startFrameMultiplier = 0;
			_texSheetVertical.startFrame = new ParticleSystem.MinMaxCurve(_iType / 7f);

			//horiztonal
			var _texSheetHorizontal = _psExplosionHorizontal.textureSheetAnimation;
			_texSheetHorizontal.frameOverTimeMultiplier = 0;
			_texSheetHorizontal.startFrameMultiplier = 0;
			_texSheetHorizontal.startFrame = new ParticleSystem.MinMaxCurve(_iType/7f);

			//now play
			_psSparksVertical.Play();
			_psSparksHorizontal.Play();
			_psExplosionVertical.Play();
			_psExplosionHorizontal.Play();
		}
		else if(_eType == ExplosionType.cross)
		{
			//vertical
			var _texSheetVertical = _psExplosionVertical.textureSheetAnimation;
			_texSheetVertical.frameOverTimeMultiplier = 0;
			_texSheetVertical.startFrameMultiplier = 0;
			_texSheetVertical.startFrame = new ParticleSystem.MinMaxCurve(_iType/7f);

			//horiztonal
			var _texSheetHorizontal = _psExplosionHorizontal.textureSheetAnimation;
			_texSheetHorizontal.frameOverTimeMultiplier = 0;
			_texSheetHorizontal.startFrameMultiplier = 0;
			_texSheetHorizontal.startFrame = new ParticleSystem.MinMaxCurve(_iType/7f);

			//now play
			_psSparksVertical.Play();
			_psSparksHorizontal.Play();
			_psExplosionVertical.Play();
			_psExplosionHorizontal.Play();
		}
		else if(_eType == ExplosionType.spectrum)
		{
			// Spectrum plays no particle effect of its own, only the rune animation (plus stars
			// when normalExpl is true).
			PlaySpectrumRune();
		}
		else 
		{
			// Other types only disable the Animation, so just the stars and the score run.
			clearAnimationClip();
		}
	}

	/// <summary>
	/// Clearing _bEnable stops the frame counter, and setting _bDeactivateWasCalled hands control
	/// to updateDeactiveSeq. That method hides the object once the effects end. The runes are
	/// collapsed at once.
	/// </summary>
	public void resetExplosion() {
		_scrGame.RemoveRunningExplosion();

		_iActualFrame		= _confGame._iStartValue;
		_fDiff				= _confGame._iStartValue;
		_bEnable			= false;
		_bDeactivateWasCalled = false;
		_bDeactivateWasCalled = true;
		_goRune.transform.localScale = new Vector3(0, 0, 1);
		_goSpectrumRune.transform.localScale = new Vector3(0, 0, 1);
	}

	//<summary>
	//Functionf to control the effect of image and common
	//</summary>
	void updateAnimation()
	{
		// After a reset nothing advances until the next playExplosion.
		if (_bDeactivateWasCalled) {
			return;
		}

		//if the animation is finished, then deactivate
		if(_iActualFrame >= 6 )
		{
			// The limit is a fixed 6, whatever the config start value. With _iStartValue 0 and
			// _iDefIntVal 1, the counter steps 0 to 5 over six updates, and the seventh resets.
			resetExplosion();
			return;
		}
		// The increment is per Update call and is not scaled by frame time.
		_fDiff 				+= 0.0325f;


		// MoveTowards from _iStartValue toward _iDefIntVal by _fAlpha - _fDiff. With 0, 1 and
		// _fAlpha 1, the first update gives 1 - 0.0325 = 0.9675, and the sixth gives 1 - 0.195 =
		// 0.805.
		_cNewScoreColor.a	= Mathf.MoveTowards (_confGame._iStartValue,_confGame._iDefIntVal,_fAlpha - _fDiff);

		// This overwrites the alpha that playScore set, every update until the reset.
		_fntScore.color 	= _cNewScoreColor;

		_iActualFrame 		+= _confGame._iDefIntVal;
	}

	private void setSprite(int _iIdx)
	{
	}

	public void Active()
	{
		_GameObject.SetActive(true);
	}
	/// <summary>
	/// Deactivating the GameObject also stops coroutines started on this component, such as
	/// HideSpectrumRune. The runes are zero-scaled first so none stays visible.
	/// </summary>
	public void Deactive()
	{
		clearAnimationClip();
		_goRune.transform.localScale = new Vector3(0, 0, 1);
		_goSpectrumRune.transform.localScale = new Vector3(0, 0, 1);
		_GameObject.SetActive(false);
	}

	/// <summary>
	/// The color comes from _colors by jewel type. Its alpha is then driven by updateAnimation.
	/// </summary>
	void playScore(int _iType, int _iValue, bool _bDown)
	{
		_cNewScoreColor = _colors.getParticlesColor(_iType);

		// Concatenation gives the decimal text, for example 80 becomes "80".
		_fntScore.text	= string.Empty + _iValue;
		_fntScore.color	= _cNewScoreColor;

		// Stop before Play restarts the clip from its beginning if a previous popup is still
		// running.
		_animationScore.Stop();
		
		if (_bDown) {
			_animationScore.Play("explosionScore");
		}
		else {
			_animationScore.Play("explosionScore");
		}
	}
	private void playAnimationClip(AnimationClip _clip)
	{
		_animation.enabled 	= true;
		_animation.clip 	= _clip;
		// Play Animation
		_animation.Play();
	}

	private void playAnimationClipWithRune(ExplosionType _eType, AnimationClip _clip)
	{
		// For around, the base clip is skipped and only the rune logic below may run.
		if (_eType != ExplosionType.around)
		{
			_animation.enabled 	= true;
			_animation.clip 	= _clip;
			// Play Animation
			_animation.Play();
		}

		// Outside the happy state, the rune clip plays on layer 1 and replaces the clip just set.
		if(SceneGame.getGameState() != GameState.happy)
		{
			_animation[_animations._ExplosionRune.name].layer = 1;

			_animation.clip = _animations._ExplosionRune;
			// Play Animation
			_animation.Play();

			// StopAllCoroutines also ends any running HideSpectrumRune, so that rune keeps
			// whatever scale it had.
			StopAllCoroutines();
			StartCoroutine(RuneExplosionScaleDown());
		}
	}

	IEnumerator RuneExplosionScaleDown()
	{
		// Waits for the full rune clip length, then collapses the rune.
		yield return new WaitForSeconds(_animations._ExplosionRune.length);
		_goRune.transform.localScale = new Vector3(0, 0, 1);
	}

	public void PlaySpectrumRune()
	{
		_goSpectrumRune.GetComponent<Animation>().Play ("showScaleUp");
		StartCoroutine(HideSpectrumRune());
	}

	IEnumerator HideSpectrumRune()
	{
		// Waits for the show clip, holds 0.5 s, plays the hide clip, waits again and then
		// zero-scales the rune.
		yield return new WaitWhile(() => _goSpectrumRune.GetComponent<Animation>().isPlaying);
		yield return new WaitForSeconds(0.5f);
	
		_goSpectrumRune.GetComponent<Animation>().Play("hideScaleDown");
		yield return new WaitWhile(() => _goSpectrumRune.GetComponent<Animation>().isPlaying);
		_goSpectrumRune.transform.localScale = new Vector3(0, 0, 1);
	}

	//<summary>
	//	Function to clear the animation clip
	//</summary>
	void clearAnimationClip()
	{
		// Only the component is disabled. Its clip stays assigned until playAnimationClip replaces
		// it.
		_animation.enabled = false;
	}

    /// <summary>
    /// All three horizontal systems share the start frame from _iType/7f, and horizontal sparks
    /// play once. Stars and score are handled by playExplosion.
    /// </summary>
    public void MultiHorizontalExplosion(int _iType)
    {
        var _texSheetHorizontalMulti1 = _psExplosionHorizontalMulti1.textureSheetAnimation;
        _texSheetHorizontalMulti1.frameOverTimeMultiplier = 0;
        _texSheetHorizontalMulti1.startFrameMultiplier = 0;
        _texSheetHorizontalMulti1.startFrame = new ParticleSystem.MinMaxCurve(_iType/7f);

        var _texSheetHorizontalMulti2 = _psExplosionHorizontalMulti2.textureSheetAnimation;
        _texSheetHorizontalMulti2.frameOverTimeMultiplier = 0;
        _texSheetHorizontalMulti2.startFrameMultiplier = 0;
        _texSheetHorizontalMulti2.startFrame = new ParticleSystem.MinMaxCurve(_iType/7f);

        var _texSheetHorizontalMulti3 = _psExplosionHorizontalMulti3.textureSheetAnimation;
        _texSheetHorizontalMulti3.frameOverTimeMultiplier = 0;
        _texSheetHorizontalMulti3.startFrameMultiplier = 0;
        _texSheetHorizontalMulti3.startFrame = new ParticleSystem.MinMaxCurve(_iType/7f);

        _psExplosionHorizontalMulti1.Play();
        _psExplosionHorizontalMulti2.Play();
        _psExplosionHorizontalMulti3.Play();

        _psSparksHorizontal.Play();
    }

    /// <summary>
    /// Mirrors MultiHorizontalExplosion for the three vertical systems, with vertical sparks.
    /// </summary>
    public void MultiVerticalExplosion(int _iType)
    {
        var _texSheetVerticalMulti1 = _psExplosionVerticalMulti1.textureSheetAnimation;
        _texSheetVerticalMulti1.frameOverTimeMultiplier = 0;
        _texSheetVerticalMulti1.startFrameMultiplier = 0;
        _texSheetVerticalMulti1.startFrame = new ParticleSystem.MinMaxCurve(_iType / 7f);

        var _texSheetVerticalMulti2 = _psExplosionVerticalMulti2.textureSheetAnimation;
        _texSheetVerticalMulti2.frameOverTimeMultiplier = 0;
        _texSheetVerticalMulti2.startFrameMultiplier = 0;
        _texSheetVerticalMulti2.startFrame = new ParticleSystem.MinMaxCurve(_iType / 7f);

        var _texSheetVerticalMulti3 = _psExplosionVerticalMulti3.textureSheetAnimation;
        _texSheetVerticalMulti3.frameOverTimeMultiplier = 0;
        _texSheetVerticalMulti3.startFrameMultiplier = 0;
        _texSheetVerticalMulti3.startFrame = new ParticleSystem.MinMaxCurve(_iType / 7f);

        _psExplosionVerticalMulti1.Play();
        _psExplosionVerticalMulti2.Play();
        _psExplosionVerticalMulti3.Play();

        _psSparksVertical.Play();
    }


}
