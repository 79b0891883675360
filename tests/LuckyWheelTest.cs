using System;
using UnityEngine;
using Xunit;

public class LuckyWheelTest : GameTest
{
	static int Now => (int)(DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;

	// Winning level 3 the first time opens the wheel once the reward is closed; back stays, a tap goes to level select.
	[Fact]
	public void FirstWinOfLevelThreeOpensWheel()
	{
		Start();
		Do("click _goBtnPlay", "wait 3");
		TmpData._iLevelId = 3;
		TmpData._sLevelPath = "Test/result3";
		Scenes.SetSceneGame(TmpData._sLevelPath, false);
		Do("wait 3", "click _goWinGoal", "wait 2", "key Escape", "wait 2", "key Escape", "wait 2");
		Assert.Contains("_goWinWindow", Do("drag 1 2 down", "wait 10", "show"));
		Assert.Equal(1, PlayerPrefs.GetInt("firstLuckyWheel"));
		Assert.Contains("scene: _eSceneLuckyWheel", Do("click _goWinWindow", "wait 4"));
		Assert.Contains("scene: _eSceneLuckyWheel\n_goTxtTitle: Lucky Wheel\n_goTxtButton: Spin\n_goTxtNote: Well played!", Do("key Escape", "wait 3", "show"));
		Assert.Contains("scene: _eSceneSelectLevel", Do("click _goBtnSpin", "wait 6", "tap", "wait 4"));
	}

	// Started with firstLuckyWheel=1 the program opens on the wheel; a spin gives one booster and the next start counts down 24 h (local time, here UTC+9).
	[Fact]
	public void SpinGivesBoosterAndStartsTimer()
	{
		string tz = Environment.GetEnvironmentVariable("TZ");
		Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
		TimeZoneInfo.ClearCachedData();
		try
		{
			PlayerPrefs.SetInt("firstLuckyWheel", 1);
			Assert.Contains("scene: _eSceneLuckyWheel", Start());
			Assert.Equal("", Do("tap", "key Escape", "wait 2"));
			string shown = Do("click _goBtnSpin", "wait 6", "show");
			int now = Now;
			Assert.Contains("_goTxtBooster: Extra Move\n_goTxtBoosterDesc: Your next move is free.\n", shown);
			Assert.Equal(new[] { 1, 0, 0 }, new[] { PlayerPrefs.GetInt("bonusMove"), PlayerPrefs.GetInt("bonusDestroy"), PlayerPrefs.GetInt("bonusRandom") });
			Assert.Equal(new[] { 0, 2 }, new[] { PlayerPrefs.GetInt("luckyWheel"), PlayerPrefs.GetInt("firstLuckyWheel") });
			Assert.InRange(PlayerPrefs.GetInt("DailyTimer") - now, 24 * 3600 - 5, 24 * 3600);
			Assert.Contains("scene: _eSceneMenu", Do("tap", "wait 4"));
			PlayerPrefs.Reload();
			Assert.Contains("scene: _eSceneMenu", Start());
			Assert.Matches("_goBtnLuckyWheelLabel: (24:00:0|23:59:5)", Do("show"));
		}
		finally
		{
			Environment.SetEnvironmentVariable("TZ", tz);
			TimeZoneInfo.ClearCachedData();
		}
	}

	// Once DailyTimer has passed, the menu's wheel button opens the wheel.
	[Fact]
	public void MenuButtonOpensWheelWhenTimerPassed()
	{
		PlayerPrefs.SetInt("firstLuckyWheel", 2);
		PlayerPrefs.SetInt("DailyTimer", Now + 3600);
		Start();
		Assert.Contains("_goBtnLuckyWheelLabel: 01:00:0", Do("show"));
		Assert.Equal("", Do("click _goBtnLuckyWheel", "wait 2"));
		PlayerPrefs.SetInt("DailyTimer", Now - 1);
		Do("wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("luckyWheel"));
		Assert.True(Scenes.GetMenuScene()._components._goBtnLuckyWheelGlow.activeSelf);
		Assert.Contains("scene: _eSceneLuckyWheel", Do("click _goBtnLuckyWheel", "wait 3"));
	}
}
