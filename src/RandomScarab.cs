using UnityEngine;

/// <summary>
/// The random booster's flyer: from where it is made it flies to a jewel in _fFlightTime seconds
/// and destroys itself there. Positions are local to the jewel container, like the destination.
/// </summary>
public class RandomScarab : MonoBehaviour {

	// Arrives before the booster's 1.7 s wait ends, so the jewel breaks after the scarab lands.
	public float	_fFlightTime = 1.2f;

	private bool	_bFlying = false;
	private float	_fStartTime;
	private Vector3	_v3Start;
	private Vector3	_v3Destination;

	void Update () {
		if (!_bFlying) {
			return;
		}
		float _fFrac = (Time.time - _fStartTime) / _fFlightTime;
		transform.localPosition = Vector3.Lerp(_v3Start, _v3Destination, _fFrac);
		if (_fFrac >= 1.0f) {
			_bFlying = false;
			Destroy(gameObject);
		}
	}

	public void SetDestination(Vector3 _v3Dest) {
		_v3Start		= transform.localPosition;
		_v3Destination	= _v3Dest;
		_fStartTime		= Time.time;
		_bFlying		= true;
	}
}
