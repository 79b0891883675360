using UnityEngine;

/// <summary>
/// Serializable so the fireball's clips are assigned in the Inspector of Fireball: _show plays
/// at launch, _hide on arrival.
/// </summary>
[System.Serializable]
public class AnimFireballInfo
{
	public AnimationClip _show;
	public AnimationClip _hide;
}
