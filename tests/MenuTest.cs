using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class MenuTest : GameTest
{
	static T On<T>(string name) where T : Component =>
		Object.FindObjectsOfType<T>().First(c => c.gameObject.name == name && c.gameObject.activeInHierarchy);

	// About opens from the menu, and back (its button or Escape) returns to the menu.
	[Theory]
	[InlineData("click _goBtnBack")]
	[InlineData("key Escape")]
	public void AboutAndBack(string back)
	{
		Start();
		Assert.Contains("scene: _eSceneAbout\nbuttons: _goBtnBack\n", Do("click _goBtnAbout", "wait 3", "show"));
		Assert.Contains("scene: _eSceneMenu", Do(back, "wait 3"));
		Assert.Contains("_goBtnAbout", Do("show"));
	}

	// Instructions show the texts 2, 51-54 and 33-38 of the device language.
	[Fact]
	public void InstructionsShowTheirTexts()
	{
		Start();
		string shown = Do("click _goBtnInstructions", "wait 3", "show");
		foreach (string line in new[] { "_goFntTitle: Instructions", "_goFntAim: Aim", "_goFntControlsDesc: Drag a jewel", "_goFntMove: Extra Move", "_goFntDestroyDesc: Removes", "_goFntRandom: Bug Invasion" })
			Assert.Contains(line, shown);
		Assert.Contains("scene: _eSceneMenu", Do("key Escape", "wait 3"));
	}

	// Music on/off shows its sprite and is kept in the "music" pref across runs.
	[Fact]
	public void MusicToggleIsKept()
	{
		Start();
		Assert.Contains("_goBtnMusic[IMG_music_off]", Do("click _goBtnMusic", "show"));
		PlayerPrefs.Reload();
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Start();
		Assert.False(Commands.App.IsEnableSounds());
		Assert.Contains("_goBtnMusic[IMG_music_on]", Do("show", "click _goBtnMusic", "show"));
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
	}

	// The quit prompt opens and closes by button and Escape, and its yes ends the program.
	[Fact]
	public void QuitPromptTogglesAndQuits()
	{
		Start();
		Assert.Contains("_goBtnQuitYes _goBtnQuitNo", Do("key Escape", "wait 1", "show"));
		Assert.Equal(0.6f, On<tk2dSprite>("_goQuitMask").color.a, 3);
		Assert.DoesNotContain("_goBtnQuitYes", Do("key Escape", "wait 1", "show"));
		Assert.Contains("_goBtnQuitNo", Do("click _goBtnQuit", "wait 1", "show"));
		Assert.DoesNotContain("_goBtnQuitNo", Do("click _goBtnQuitNo", "wait 1", "show"));
		Do("click _goBtnQuit", "wait 1", "click _goBtnQuitYes");
		Assert.True(Commands.Finished);
	}

	// A pressed and released button plays its released clip, and its sound only while sounds are on.
	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void ButtonFeedback(int music, bool sound)
	{
		PlayerPrefs.SetInt("music", music);
		Start();
		Do("click _goBtnQuit");
		Button button = On<Button>("_goBtnQuit");
		Animation anim = button.GetComponent<Animation>();
		AudioSource audio = button.GetComponent<AudioSource>();
		Assert.Same(button._animations._acReleased, anim.clip);
		Assert.True(anim.isPlaying);
		Assert.Equal(sound, audio.isPlaying && audio.clip == button._sounds._acReleased);
	}

	// The chick on level select plays one of its moves when pressed.
	[Fact]
	public void ChickAnimates()
	{
		Start();
		Do("click _goBtnPlay", "wait 3", "click _goKura");
		Kuriatko chick = On<Kuriatko>("_goKura");
		Animation body = chick._goBody.GetComponent<Animation>();
		Assert.Contains(body.clip, new[] { chick._acPressed, chick._acJump, chick._acWave, chick._acHappy });
		Assert.True(body.isPlaying);
	}

	// With a Russian device the Russian row is used and the texts take the Russian fonts.
	[Fact]
	public void RussianRowAndFont()
	{
		System.Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
		Start();
		Assert.Contains("_goQuitLabel: Действительно выйти?", Do("click _goBtnQuit", "wait 1", "show"));
		Assert.Same(Commands.App.fontsRU[0], On<TextMeshPro>("_goQuitLabel").font);
		Assert.Contains("_goLabel: Выбор уровня", Do("click _goBtnQuitNo", "wait 1", "click _goBtnPlay", "wait 3", "show"));
	}

	// Input is locked while a screen comes in, and a click goes through once it has.
	[Fact]
	public void InputLockedDuringTransition()
	{
		Start();
		Assert.Contains("scene: _eSceneSelectLevel", Do("click _goBtnPlay"));
		Assert.DoesNotContain("scene:", Do("click _goBtnBack", "wait 0.5"));
		Assert.Contains("scene: _eSceneMenu", Do("wait 3", "click _goBtnBack", "wait 1"));
	}
}
