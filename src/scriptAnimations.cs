using UnityEngine;

/// <summary>
/// An animation done in code: Play() swells the object to _fScale and back over _fLength seconds.
/// </summary>
public class scriptAnimations : MonoBehaviour {

	public float	_fLength = 0.3f;
	public float	_fScale = 1.2f;

	private float	_fTimer;
	private bool	_bPlaying;
	private Vector3	_v3Scale;

	public void Play() {
		if (!_bPlaying) {
			_v3Scale = transform.localScale;
		}
		_fTimer = 0f;
		_bPlaying = true;
	}

	void Update() {
		if (!_bPlaying) {
			return;
		}
		_fTimer += Time.deltaTime;
		if (_fTimer >= _fLength) {
			transform.localScale = _v3Scale;
			_bPlaying = false;
			return;
		}
		// 0 -> 1 -> 0 over the length
		float _fPart = Mathf.PingPong(_fTimer / _fLength * 2f, 1f);
		float _fNow = Mathf.Lerp(1f, _fScale, _fPart);
		transform.localScale = new Vector3(_v3Scale.x * _fNow, _v3Scale.y * _fNow, _v3Scale.z * _fNow);
	}
}
