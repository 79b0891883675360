/// <summary>
/// How an element animates: with Unity Animation clips, or with a scriptAnimations component.
/// </summary>
public enum eAnimationType
{
	_eUnityAnimation,
	_eScriptAnimation
}
