using UnityEngine;

/// <summary>
/// On the main camera's parent: shakes it for big explosions (Game calls ShakeCamera(1, 3, 3)).
/// </summary>
public class CameraController : MonoBehaviour {

	// world units of offset per unit of strength
	public float	_fUnitsPerStrength = 0.05f;

	private float	_fTime;
	private float	_fStrength;
	private float	_fDecrease;
	private Vector3	_v3Position;

	/// <summary>
	/// Shakes for _fDuration seconds with _fAmount strength, which falls by _fDecreaseFactor each
	/// second; e.g. (1, 3, 3) fades out just as the second ends. A shake that is running is
	/// restarted from the same rest position.
	/// </summary>
	public void ShakeCamera(float _fDuration, float _fAmount, float _fDecreaseFactor) {
		if (_fTime <= 0f) {
			_v3Position = transform.localPosition;
		}
		_fTime = _fDuration;
		_fStrength = _fAmount;
		_fDecrease = _fDecreaseFactor;
	}

	void Update() {
		if (_fTime <= 0f) {
			return;
		}
		_fTime -= Time.deltaTime;
		_fStrength -= _fDecrease * Time.deltaTime;
		if (_fStrength < 0f) {
			_fStrength = 0f;
		}
		if (_fTime <= 0f) {
			transform.localPosition = _v3Position;
			return;
		}
		float _fRange = _fStrength * _fUnitsPerStrength;
		transform.localPosition = _v3Position + new Vector3(Random.Range(-_fRange, _fRange), Random.Range(-_fRange, _fRange), 0f);
	}
}
