/*
 * A reusable projectile that flies along a curved path from a start to an end position, bursts
 * into fireworks, and then reports its cell to a controller. The controller calls init once and
 * then Play for each launch. Update drives the states from moving to ending to sleep. Sparks trail
 * the ball in flight, and the object hides itself only after the fireworks stop. The controller's
 * fireball count goes up by one in Play and down by one when the ball lands.
 */
using UnityEngine;
using System.Collections;

public class Fireball : MonoBehaviour {
	public GameObject	_goFireworks;
	public GameObject 	_goSprite;
	public GameObject 	_goSparks;
	
	private Animation 	_animation;
	private tk2dSprite	_sprite;
	
	public AnimFireballInfo _animations; 
	
	private bool		_bEnable;
	private bool		_bLeft;
	private bool		_bHappy;
	
	private float		_fJourneyLength;
	private float		_fJourneyTime 	= 0.7f;
	private float		_fSpeed			= 3.0f;
	
	private float 		_fStartTime;
	
	private int			_iX;
	private int 		_iY;
	private int			_iBonus;
	
	private ParticleSystem	_psFireworks;
	private ParticleSystem	_psSparks;
	
	private enum State {
		sleep = 0,
		moving,
		ending
	}
	private State _eActualState;
	
	Vector3 _v3PosCenter;
	Vector3 _v3PosStart; 
	Vector3 _v3PosEnd; 
	Vector3 _v3Increase;
	Vector3 _v3RiseCenter;
	Vector3 _v3SelCenter;
	
	private FireballController	_scrController;
	private AudioSource			_audioSource;

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
		// Update does nothing until init has set this flag.
		if (!_bEnable) {
			return;
		}
		
		switch (_eActualState) {
			case State.moving:
				updateMove();
				break;
			
			case State.ending:
				if (_psSparks.isPlaying) {
					break;
				}
				updateEnding();
				break;
			
			default:
				break;
		}
	}
	
	public void init(FireballController _controller) {
		_bEnable		= true;
		_scrController	= _controller;
		
		_eActualState = State.sleep;
		
		_animation 		= GetComponent<Animation>();
		_audioSource 	= GetComponent<AudioSource>();
		_psFireworks	= _goFireworks.GetComponent<ParticleSystem>();
		_psSparks		= _goSparks.GetComponent<ParticleSystem>();
		_sprite 		= _goSprite.GetComponent<tk2dSprite>();
		
		_v3Increase = new Vector3(0.001f, 0.001f, 0.0f);
		_fJourneyTime = 0.7f;
		
		Deactivate();
	}
	
	public void Play(int _ix, int _iy, int _ibonus, Vector3 _v3Start, Vector3 _v3End, bool _bhappyM = false) {
		Activate();
		
		// The integer Random.Range excludes its upper bound, so the type is 0 to 4; it picks both
		// the sprite and the fireworks start frame.
		int _iMeteorType = Random.Range(0, 5);
		
		_sprite.SetSprite("gulicky/" + _iMeteorType);
		
		ParticleSystem.TextureSheetAnimationModule _tsa = _psFireworks.textureSheetAnimation;
		_tsa.frameOverTimeMultiplier = 0.0f;
		_tsa.startFrameMultiplier = 0.0f;
		// A zero frame-over-time multiplier keeps each particle on its start frame; for example,
		// type 3 gives a start frame of 0.6.
		_tsa.startFrame = new ParticleSystem.MinMaxCurve(_iMeteorType / 5.0f);
		
		_scrController.updateFireballsCount(1);
		
		// The parity of a value from 0 to 99 gives an even chance of the arc bending either way.
		_bLeft	= Random.Range(0, 100)%2==0 ? true : false;
		_bHappy	= _bhappyM;
		
		_iX 		= _ix;
		_iY 		= _iy;
		_iBonus 	= _ibonus;
		
		this.transform.localPosition = _v3Start;
		
		_v3PosStart = _v3Start;
		// The end keeps the start's z, so the flight stays in one depth plane.
		_v3PosEnd 	= new Vector3(_v3End.x, _v3End.y, _v3Start.z);
		
		_fJourneyLength = Vector3.Distance(_v3PosStart, _v3PosEnd);
		_fStartTime 	= Time.time;
		
		_eActualState 	= State.moving;
		
		playAnimation(_animations._show);
		
		_psSparks.Play();
	}
	
	private void	updateMove(){
		// With the default 0.7 s, a ball 0.35 s into its flight gets a fraction of 0.5.
		float _fFracJourney 	= ((Time.time - _fStartTime) / _fJourneyTime);
		
		// The pivot is the sum of the two positions, nudged 0.001 on x and y; Slerp rotates the
		// start offset toward the end offset around it, which bends the path.
		_v3PosCenter = _v3PosStart + _v3PosEnd;
		
		if (_bLeft) {
			_v3PosCenter += _v3Increase;
		} else {
			_v3PosCenter -= _v3Increase;
		}
		
		_v3RiseCenter = _v3PosStart - _v3PosCenter;
		_v3SelCenter = _v3PosEnd - _v3PosCenter;
		// Vector3.Slerp clamps the fraction at 1, so the ball rests on the end cell until the
		// ending state takes over.
		this.transform.localPosition = Vector3.Slerp(_v3RiseCenter, _v3SelCenter, _fFracJourney);
		
		// Slerp works on offsets from the pivot, so the pivot is added back.
		this.transform.localPosition += _v3PosCenter;
		
		// The test is strictly greater than 1, so the frame at exactly 1 is still spent in the
		// moving state.
		if (_fFracJourney > 1.0f) {
			_psSparks.Stop();
			playAnimation(_animations._hide);
			
			_psFireworks.Play();
			
			_eActualState = State.ending;
		}
	}
	
	private void	updateEnding() {
		// The state goes to sleep first, so later frames never report the same landing twice.
		_eActualState = State.sleep;
		
		if (!(_bHappy)) {
			_scrController.prepareToDestroy(_iX, _iY, _iBonus);
		} else {
			_scrController.prepareToHappyMoment(_iX, _iY, _iBonus);
		}
		
		_scrController.updateFireballsCount(-1);
		
		// Deactivating at once would cut off the fireworks, so the coroutine waits for them to
		// finish.
		StartCoroutine(DeactivateCoroutine());
	}
    
    /* == STATES == */
    public void	Activate() {
	    gameObject.SetActive(true);
	}
    
    public void	Deactivate() {
        gameObject.SetActive(false);    
    }
	 
	public IEnumerator DeactivateCoroutine() 
    {
        yield return new WaitWhile(() => _psFireworks.isPlaying);
        gameObject.SetActive(false);
    }
    
    public bool	isAlive() {
        return false;
    }
	
	/* === ANIMATIONS === */
	public void	playAnimation(AnimationClip _clip) {
		_animation.clip = _clip;
		_animation.Play();
	}
	
	/* === AUDIO === */
	public void	playAudio(AudioClip _clip) {
		// The clip is skipped whenever the stored music setting is off.
		if (!Data.LoadMusicSettings())
			return;

		_audioSource.clip = _clip;
		_audioSource.Play();
	}
	
	/* === OTHER === */
	public void	SetJourneyTime(float time) {
		// init resets this to 0.7, so a custom time set before init is lost.
		_fJourneyTime = time;
	}
}
