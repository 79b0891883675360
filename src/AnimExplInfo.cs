using UnityEngine;

/// <summary>
/// Serializable so the explosion's clips are assigned in the Inspector of JewelExplosion.
/// </summary>
[System.Serializable]
public class AnimExplInfo
{
	public AnimationClip _ExplosionRune;
}
