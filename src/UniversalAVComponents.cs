/*
 * Gives a scene element its show, hide and press animations and sounds, held in the serializable
 * ElementAnimations and ElementSounds groups. Init or InitComponents caches the element's
 * Animation and AudioSource, and the play methods then assign a clip and play it. Scenes set the
 * show and hide delays, start delayed playback through coroutines, and read clip lengths to time
 * their elements.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ElementAnimations
{
	public AnimationClip		_acShow;
	public AnimationClip		_acHide;
	public AnimationClip		_acPressed;
	public AnimationClip		_acReleased;
	public AnimationClip		_acClicked;
}

[System.Serializable]
public class ElementSounds
{
	public AudioClip			_acPressed;
	public AudioClip			_acReleased;
	public AudioClip			_acClicked;
}

[RequireComponent(typeof(Animation))]
[RequireComponent(typeof(AudioSource))]
public class UniversalAVComponents : MonoBehaviour
{
	public eAnimationType		_eAnimationType;
	public ElementAnimations	_animations;
	public ElementSounds		_sounds;

    /// <summary>
    /// Delays in seconds used by WaitToShow and WaitToHide. Scenes overwrite them through
    /// SetShowDelay and SetHideDelay.
    /// </summary>
    public float _fShowDelay = 1f;
    public float _fHideDelay = 1f;
    /// <summary>
    /// When set, GetShowAnimationLenght returns _fShowDelayManual instead of the show clip's
    /// length.
    /// </summary>
    public bool _bManulShowDelay = false;
    public float _fShowDelayManual = 0;
	Animation					_animationSource;
	AudioSource					_audioSource;

    public void SetShowDelay(float _fDelay)
    {
        _fShowDelay = _fDelay;
    }

    public void SetHideDelay(float _fDelay)
    {
        _fHideDelay = _fDelay;
    }

	public virtual void Show()
	{
		PlayAnimationClipComponent(_animations._acShow);
	}
	
	public virtual void Hide()
	{
		PlayAnimationClipComponent(_animations._acHide);
	}
	
	public virtual void ShowWithDelay()
	{
		// Unity cannot start a coroutine on an inactive object, so an inactive element skips the
		// delayed show. HideWithDelay behaves the same way.
		if(gameObject.activeInHierarchy)
		{
			StartCoroutine( WaitToShow() );
		}
	}
	
	public void HideWithDelay()
	{
		if(gameObject.activeInHierarchy)
		{
			StartCoroutine( WaitToHide() );
		}
	}
	
	public virtual IEnumerator WaitToShow()
	{
		yield return new WaitForSeconds(_fShowDelay);
		Show();
	}
	
	public virtual IEnumerator WaitToHide()
	{
		yield return new WaitForSeconds(_fHideDelay);
		Hide();
	}
	
	public virtual void Play()
	{
		// Assigning the clip first makes it the default clip, which the parameterless
		// Animation.Play then starts.
		_animationSource.clip = _animations._acPressed;
		_animationSource.Play();
	}
	
	/// <summary>
	/// Init or InitComponents(eType) must run before any Play call; until then _animationSource is unset. A
	/// missing AudioSource is tolerated here but not by the single-argument PlayAudioClipComponent.
	/// </summary>
	public virtual void Init()
	{
		_eAnimationType 	= eAnimationType._eUnityAnimation;
		_animationSource	= GetComponent<Animation>();
		_audioSource		= GetComponent<AudioSource>();
		if(_audioSource!=null)
		{
			_audioSource.playOnAwake = false;
		}
	}
	
	public virtual void InitComponents(eAnimationType _eType)
	{
		_eAnimationType 	= _eType;
		_animationSource	= GetComponent<Animation>();
		_audioSource		= GetComponent<AudioSource>();
		if(_audioSource!=null)
		{
			_audioSource.playOnAwake = false;
		}
	}
	public virtual void PlayAnimationClipComponent(AnimationClip _clip)
	{
		_animationSource.clip = _clip;
		_animationSource.Play();
	}
	public virtual void PlayscriptedAnimationClip(scriptAnimations _clip)
	{
		_clip.Play();
	}
	
	/// <summary>
	/// This overload acts on the given Animation rather than the cached one, so it does not depend
	/// on Init.
	/// </summary>
	public virtual void PlayAnimationClipComponent(Animation _source, AnimationClip _clip)
	{
		_source.clip = _clip;
		_source.Play();
	}
	
	public virtual void PlayAudioClipComponent(AudioClip _clip)
	{
		_audioSource.clip = _clip;
		_audioSource.Play();
	}
	
	/// <summary>
	/// This overload plays through the given AudioSource, so it works even when the element has no
	/// cached one.
	/// </summary>
	public virtual void PlayAudioClipComponent(AudioSource _source, AudioClip _clip)
	{
		_source.clip = _clip;
		_source.Play();
	}
	
	public float GetShowAnimationLenght()
	{
	    if (_bManulShowDelay)
        {
            return _fShowDelayManual;
        }
		return _animations._acShow.length;
	}
	
	public float GetHideAnimationLenght()
	{
		return _animations._acHide.length;
	}
	
	/// <summary>
	/// Reports whether the cached Animation is playing any clip.
	/// </summary>
	public bool IsPlaying()
	{
		return _animationSource.isPlaying;
	}
}
