using UnityEngine;

/// <summary>
/// Stand-in for the full-screen fade image effect on the main camera: maskValue 0 shows the scene,
/// 1 covers it. ScenesController drives the value; there is no renderer here, so nothing is drawn.
/// </summary>
public class ScreenTransitionImageEffect : MonoBehaviour {

	public float maskValue;
}
