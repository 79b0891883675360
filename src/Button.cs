using UnityEngine;

/// <summary>
/// A pressable element: plays its pressed / released / clicked clip, and the matching sound when
/// sounds are on (ButtonsController passes AppController.IsEnableSounds()).
/// </summary>
public class Button : UniversalAVComponents {

	// a button reached only through ButtonsController is ready without a scene calling Init
	void Awake() {
		Init();
	}

	public void Pressed(bool sound) {
		PlayAnimationClipComponent(_animations._acPressed);
		if (sound) {
			PlayAudioClipComponent(_sounds._acPressed);
		}
	}

	public void Released(bool sound) {
		PlayAnimationClipComponent(_animations._acReleased);
		if (sound) {
			PlayAudioClipComponent(_sounds._acReleased);
		}
	}

	public void Clicked(bool sound) {
		PlayAnimationClipComponent(_animations._acClicked);
		if (sound) {
			PlayAudioClipComponent(_sounds._acClicked);
		}
	}
}
