using UnityEngine;

/// <summary>
/// Spins its object around z. The speed is in degrees per frame, as in EscapeGenerator; a negative
/// speed turns clockwise and 0 stops the spin where it is.
/// </summary>
public class GlowRotation : MonoBehaviour {

	private float _fSpeed = 0.0f;

	void Update () {
		if (_fSpeed == 0.0f) {
			return;
		}
		transform.eulerAngles += new Vector3(0.0f, 0.0f, _fSpeed);
	}

	public void SetSpeed(float _fNewSpeed) {
		_fSpeed = _fNewSpeed;
	}
}
