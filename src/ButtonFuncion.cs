using UnityEngine;

/// <summary>
/// A button of a scene (play, back, music, arrows, ...). The music button shows whether music is on.
/// </summary>
public class ButtonFuncion : Button {

	// sprites of the music button
	private const string _sSpriteMusicOn	= "IMG_music_on";
	private const string _sSpriteMusicOff	= "IMG_music_off";

	public void ChangeButtonMusicSprite(bool enabled) {
		gameObject.GetComponentInChildren<tk2dSprite>().SetSprite(enabled ? _sSpriteMusicOn : _sSpriteMusicOff);
	}
}
