using UnityEngine;
using Xunit;

public class LevelLoaderTest : GameTest
{
	// The loader maps every code of a level file: terrain, pieces, bombs, boxes, ropes, and the goal modes' minimum.
	[Fact]
	public void LoaderMapsEveryCode()
	{
		Start();
		LevelConfig level = Commands.App.GetConfigManager().loadLevelWithPath("Test/menuCodes", false);
		Assert.True(level._bLevelWasLoaded);
		Assert.Equal(new[] { 1, 2, 3, 0, 4, 0, 0, 0, 0, 4, -1, 0 }, level._iGameWorld);
		Assert.Equal(new[] { -1, 0, 1, 2, 3, 4, -1, 0, 1, 2, 3, 4 }, level._iGameJewels);
		Assert.Equal(new[] { 1, 2, 7, 3, 5, 4, 10, 11, 12, 0, 0, 7 }, level._iGameJewelBonus);
		Assert.Equal(new[] { 1, 2, 3, 0, 0, 0, 0, 0, 0, 0, 0, 9 }, level._iGameJewelExtra);
		Assert.Equal(1000, level._iScoreMinimum);
		Assert.True(level._bModeBlocks && level._bIsDefineJewels);
		Assert.False(Commands.App.GetConfigManager().loadLevelWithPath("Test/menuNone", false)._bLevelWasLoaded);
	}

	// The device language picks the text row: Slovak gives English, Dutch German, others their own, unknown English.
	[Theory]
	[InlineData("sk_SK.UTF-8", "Restart")]
	[InlineData("nl_NL.UTF-8", "Neustart")]
	[InlineData("it_IT.UTF-8", "Ricomincia")]
	[InlineData("ja_JP.UTF-8", "Restart")]
	public void LanguageRow(string lang, string restart)
	{
		System.Environment.SetEnvironmentVariable("LANG", lang);
		Start();
		Assert.Equal(restart, Commands.App.GetConfigTexts().getString(TextConfig._TEXT_RESTART));
	}

	// A "~height" suffix is cut from the text and read as its height; a text without one has height 0.
	[Fact]
	public void HeightSuffix()
	{
		Start();
		TextConfigData data = Resources.Load<TextConfigData>("TextConfigData");
		data._sRules[TextConfig._LANG_EN] = "Rules~2";
		TextConfig texts = Commands.App.GetConfigTexts();
		texts.loadConfig(data);
		Assert.Equal("Rules", texts.getString(TextConfig._TEXT_RULES));
		Assert.Equal("Rules~2", texts.getFullString(TextConfig._TEXT_RULES));
		Assert.Equal(2f, texts.getTextHeight(TextConfig._TEXT_RULES));
		Assert.Equal(0f, texts.getTextHeight(TextConfig._TEXT_SCORE));
	}

	// A win stores 1 for the next level unless it has a score; a level opens when its stored score is > 0.
	[Theory]
	[InlineData(true, 900, 900)]
	[InlineData(false, 0, 0)]
	public void ResultUnlocksNextLevel(bool win, int stored, int expected)
	{
		if (stored > 0) Data.SaveLevelScore(2, stored, 2);
		Start();
		Do("click _goBtnPlay", "wait 3", "click 1.BtnLevel", "wait 3");
		Scenes.SetSceneGameOver(eGameMode.moves, win, win ? 700 : 100, win ? 1 : 0, 5, 700);
		Do("wait 3");
		PlayerPrefs.Reload();
		Assert.Equal(expected, Data.LoadLevelScore(2));
		Assert.Equal(expected == 0, Do("click _goBtnLevels", "wait 3", "show").Contains(" 2.BtnLevel(locked)"));
	}
}
