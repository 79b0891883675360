using UnityEngine;

/// <summary>
/// Background music: menu, game and result tracks on one looping AudioSource. The setting is the
/// pref "music", 0 = on (every sound player in the game reads it that way); it is read straight
/// from the prefs, so IsEnableMusic works before Init.
/// </summary>
public class MusicController : MonoBehaviour {

	public AudioClip	_acMenu;
	public AudioClip	_acGame;
	public AudioClip	_acResult;

	private AppController	_appController;
	private AudioSource		_audioSource;

	private const string	_sMusicSettings	= "music";
	private const int		_iEnable		= 0;
	private const int		_iDisable		= 1;

	public void Init(AppController _controller) {
		_appController = _controller;
		_audioSource = GetComponent<AudioSource>();
		_audioSource.playOnAwake = false;
		_audioSource.loop = true;
		// the app starts on the menu (or the wheel, which also plays the menu track)
		PlayMenu();
	}

	public bool IsEnableMusic() {
		return PlayerPrefs.GetInt(_sMusicSettings, _iEnable) == _iEnable;
	}

	// prepina hudbu a vracia novy stav
	public bool SwitchMusic() {
		bool _bEnable = !IsEnableMusic();
		PlayerPrefs.SetInt(_sMusicSettings, _bEnable ? _iEnable : _iDisable);
		PlayerPrefs.Save();
		if (_bEnable) {
			_audioSource.Play();
		} else {
			_audioSource.Stop();
		}
		return _bEnable;
	}

	public void PlayMenu() {
		play(_acMenu);
	}

	public void PlayGame() {
		play(_acGame);
	}

	public void PlayResult() {
		play(_acResult);
	}

	// the track is kept even while music is off, so switching it on plays what belongs on screen;
	// a track already playing goes on without restarting
	private void play(AudioClip _clip) {
		if (_audioSource.clip == _clip && _audioSource.isPlaying) {
			return;
		}
		_audioSource.clip = _clip;
		if (IsEnableMusic()) {
			_audioSource.Play();
		} else {
			_audioSource.Stop();
		}
	}
}
