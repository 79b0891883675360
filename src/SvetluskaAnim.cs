using UnityEngine;

/// <summary>
/// A firefly on the menu's play button: it hovers around where it was placed
/// (ButtonsController.deactivateFireflies finds the fireflies by this component).
/// </summary>
public class SvetluskaAnim : MonoBehaviour {

	public float	_fRange = 0.2f;
	public float	_fSpeed = 0.5f;

	private Vector3	_v3Start;

	void Start() {
		_v3Start = transform.localPosition;
	}

	void Update() {
		transform.localPosition = _v3Start + new Vector3(Mathf.PingPong(Time.time * _fSpeed, _fRange), Mathf.PingPong(Time.time * _fSpeed * 1.5f, _fRange), 0f);
	}
}
