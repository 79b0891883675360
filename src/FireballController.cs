using UnityEngine;
using System.Collections;

/// <summary>
/// Launches the fireballs of spectrum bombs and of the happy moment from a pool of Fireball
/// objects, counts those in flight, and hands each landing cell back to the game.
/// </summary>
public class FireballController : MonoBehaviour {

	// Prefab of one fireball (a Fireball with its sprite, sparks and fireworks)
	public GameObject _goPrefFireball;

	private Game		_scrGame;
	private ArrayList	_alFireballs = new ArrayList();
	private int			_iFireballsCount;
	// Flight time of happy-moment fireballs; spectrum fireballs keep Fireball's own 0.7 s
	private float		_fHappyJourneyTime = 0.7f;

	public void Init(Game _game) {
		_scrGame			= _game;
		_iFireballsCount	= 0;
		_fHappyJourneyTime	= 0.7f;
	}

	public void PlayFireball(int _iX, int _iY, int _iBonus, Vector3 _v3Start, Vector3 _v3End) {
		Fireball _fireball = getFreeFireball();
		_fireball.SetJourneyTime(0.7f);
		_fireball.Play(_iX, _iY, _iBonus, _v3Start, _v3End, false);
	}

	public void PlayFireBallHappyMoment(int _iX, int _iY, int _iBonus, Vector3 _v3Start, Vector3 _v3End) {
		Fireball _fireball = getFreeFireball();
		_fireball.SetJourneyTime(_fHappyJourneyTime);
		_fireball.Play(_iX, _iY, _iBonus, _v3Start, _v3End, true);
	}

	/// <summary>
	/// Set by Game.playHappyMoment: the fewer moves are left, the slower each fireball flies.
	/// </summary>
	public void SetJourneyTime(float _fTime) {
		_fHappyJourneyTime = _fTime;
	}

	public bool isFireballsInProgress() {
		return _iFireballsCount > 0;
	}

	/// <summary>
	/// +1 from Fireball.Play, -1 from its landing.
	/// </summary>
	public void updateFireballsCount(int _iDelta) {
		_iFireballsCount += _iDelta;
	}

	/// <summary>
	/// A spectrum fireball landed: the jewel takes the bonus the fireball carries (a stripe or bomb
	/// swapped with the spectrum) and is queued to break. A cell emptied meanwhile is skipped.
	/// </summary>
	public void prepareToDestroy(int _iX, int _iY, int _iBonus) {
		if (!_scrGame.isPossibleToDestroy(_iX, _iY, false)) {
			return;
		}
		if (_iBonus > 0) {
			_scrGame.getAllJewels()[_iX, _iY].setBombBonusSpecialSpektrum(_iBonus, false);
		}
		_scrGame.addJewelToDestroy(_iX, _iY);
	}

	/// <summary>
	/// A happy-moment fireball landed: the jewel becomes the carried bomb (with its bonus points)
	/// and waits in the happy-moment list, which sets the bombs off one by one.
	/// </summary>
	public void prepareToHappyMoment(int _iX, int _iY, int _iBonus) {
		_scrGame.getAllJewels()[_iX, _iY].setBombByBonus(_iBonus, true);
		_scrGame.addJewelToHappyMoment(_iX, _iY);
	}

	/// <summary>
	/// Destroys the pool when the level is freed.
	/// </summary>
	public void FreeFireballs() {
		for (int i = 0; i < _alFireballs.Count; i++) {
			Destroy((_alFireballs[i] as Fireball).gameObject);
		}
		_alFireballs.Clear();
		_iFireballsCount = 0;
	}

	/// <summary>
	/// A fireball is free once it has deactivated itself after its fireworks; the pool grows when
	/// every one is busy.
	/// </summary>
	private Fireball getFreeFireball() {
		for (int i = 0; i < _alFireballs.Count; i++) {
			Fireball _pooled = _alFireballs[i] as Fireball;
			if (!_pooled.gameObject.activeSelf) {
				return _pooled;
			}
		}
		GameObject _goFireball = Instantiate<GameObject>(_goPrefFireball);
		_goFireball.transform.parent = transform;
		_goFireball.name = "Fireball" + _alFireballs.Count;
		Fireball _fireball = _goFireball.GetComponent<Fireball>();
		_fireball.init(this);
		_alFireballs.Add(_fireball);
		return _fireball;
	}
}
