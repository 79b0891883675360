using UnityEngine;

/// <summary>
/// On the main camera: a short shake (AppController.ShakeCamera). It adds an offset and takes it
/// back the next frame, so the camera pan of ScenesController goes on underneath.
/// </summary>
public class ShakeCamera : MonoBehaviour {

	public float	_fDuration = 0.5f;
	public float	_fAmount = 0.1f;

	private float	_fTime;
	private Vector3	_v3Offset;

	public void startShake() {
		_fTime = _fDuration;
	}

	void Update() {
		transform.localPosition -= _v3Offset;
		_v3Offset = Vector3.zero;
		if (_fTime <= 0f) {
			return;
		}
		_fTime -= Time.deltaTime;
		if (_fTime > 0f) {
			_v3Offset = new Vector3(Random.Range(-_fAmount, _fAmount), Random.Range(-_fAmount, _fAmount), 0f);
			transform.localPosition += _v3Offset;
		}
	}
}
