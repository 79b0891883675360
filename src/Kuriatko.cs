using UnityEngine;

/// <summary>
/// The chick mascot: plays one of its moves on its body, so the container object stays free for
/// the scenes' own clips (WheelKuraUp / WheelKuraDown).
/// </summary>
public class Kuriatko : MonoBehaviour {

	public GameObject		_goBody;

	// pohyby v poradi cisel, ktore volaju sceny: 0 dotyk, 3 radost pri odmene
	public AnimationClip	_acPressed;
	public AnimationClip	_acJump;
	public AnimationClip	_acWave;
	public AnimationClip	_acHappy;

	public void Animation(int i) {
		AnimationClip[] _clips = { _acPressed, _acJump, _acWave, _acHappy };
		UnityEngine.Animation _anim = _goBody.GetComponent<UnityEngine.Animation>();
		_anim.clip = _clips[i];
		_anim.Play();
	}

	public void AnimationRandom() {
		Animation(Random.Range(0, 4));
	}
}
