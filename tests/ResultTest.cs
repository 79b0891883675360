using UnityEngine;
using Xunit;

public class ResultTest : GameTest
{
	string Win(string file, bool pause = false)
	{
		Start();
		Do("click _goBtnPlay", "wait 3");
		TmpData._iLevelId = 1;
		TmpData._sLevelPath = "Test/" + file;
		Scenes.SetSceneGame(TmpData._sLevelPath, false);
		Do("wait 3", "click _goWinGoal", "wait 2");
		if (pause) Do("key Escape", "wait 2", "key Escape", "wait 2");
		return Do("drag 1 2 down", "wait 7", "show");
	}

	static float Fill(GameObject star) => star.GetComponent<tk2dClippedSprite>().ClipRect.height;

	// A win shows its stars and record, keeps best score and stars, and opens the next level, also after a new start.
	[Fact]
	public void WinKeepsScoreAndUnlocksNext()
	{
		string shown = Win("result1");
		Assert.Contains("_goFntTitle: You win!\n", shown);
		Assert.Contains("_goFntScore: 120\n", shown);
		Assert.Contains("_goFntBestScoreLabel: New record!\n", shown);
		SceneGameOverComponents c = Scenes.GetGameOverScene()._components;
		Assert.Equal(new[] { 1f, 0f }, new[] { Fill(c._goSprStar1Clipped), Fill(c._goSprStar2Clipped) });
		Assert.InRange(Fill(c._goSprStar3Clipped), 0.0001f, 0.01f);
		Assert.Equal(new[] { 120, 1, 1 }, new[] { Data.LoadLevelScore(1), Data.LoadLevelEarnedStars(1), Data.LoadLevelScore(2) });
		const string levels = " 1.BtnLevel[SPR_levelstars/0] 2.BtnLevel[SPR_levelstars/1] 3.BtnLevel(locked)";
		Assert.Contains(levels, Do("click _goBtnLevels", "wait 4", "show"));
		PlayerPrefs.Reload();
		Start();
		Assert.Contains(levels, Do("click _goBtnPlay", "wait 3", "show"));
	}

	// Next after a win starts the next level.
	[Fact]
	public void NextStartsNextLevel()
	{
		Win("result1");
		Assert.Contains("scene: _eSceneGame", Do("click _goBtnNextOrRestart", "wait 3"));
		Assert.Equal("Stage_00/levels2", TmpData._sLevelPath);
		Assert.Contains("_goModeLblMoves: 20\n", Do("click _goWinGoal", "wait 2", "show"));
	}

	// A lower score keeps the stored best and stars and shows the best, not a record.
	[Fact]
	public void LowerScoreKeepsBest()
	{
		Data.SaveLevelScore(1, 500, 2);
		string shown = Win("result1");
		Assert.Contains("_goFntBestScore: 500\n", shown);
		Assert.DoesNotContain("New record", shown);
		Assert.Equal(new[] { 500, 2 }, new[] { Data.LoadLevelScore(1), Data.LoadLevelEarnedStars(1) });
	}

	// A lost level offers only Restart, which plays the level again; the next stays locked.
	[Fact]
	public void LossOffersRestart()
	{
		string shown = Win("result0");
		Assert.Contains("_goFntTitle: You lose", shown);
		Assert.Contains("buttons: _goBtnLevels _goBtnNextOrRestart _goKura", shown);
		Assert.Equal("SPR_button/1", Scenes.GetGameOverScene()._components._goSprBtnNextOrRestart.GetComponent<tk2dSprite>().spriteName);
		shown = Do("click _goBtnNextOrRestart", "wait 4", "show");
		Assert.Contains("scene: _eSceneGame\n", shown);
		Assert.Contains("_goModeLblMoves: 1\n", shown);
		Assert.Contains("jewel0 jewel1 jewel0\njewel1 jewel0 jewel1\n", shown);
		Assert.Equal(0, Data.LoadLevelScore(2));
	}

	// The first 3-star win shows the reward; its booster is counted in the next level.
	[Fact]
	public void RewardBoosterCountsInNextLevel()
	{
		string shown = Win("result3");
		Assert.Contains("_goDesc: <#c087d6>Extra Move</color> Your next move is free.\n", shown);
		Assert.Contains("_goWinWindow[IMG_barbonus3]", shown);
		Assert.Equal(1, PlayerPrefs.GetInt("bonusMove"));
		Assert.DoesNotContain("_goWinWindow", Do("click _goWinWindow", "wait 2", "show"));
		Assert.Contains("_goBonusMoveLabel: 1\n", Do("click _goBtnNextOrRestart", "wait 3", "click _goWinGoal", "wait 2", "show"));
		Assert.Contains("_goBonusMoveLabel: 0\n", Do("click _goBonusMove", "wait 2", "show"));
		Assert.Equal(0, PlayerPrefs.GetInt("bonusMove"));
	}

	// A level already won with 3 stars gives no reward again.
	[Fact]
	public void NoSecondReward()
	{
		Data.SaveLevelScore(1, 500, 3);
		Assert.DoesNotContain("_goWinWindow", Win("result3"));
		Assert.Equal(0, PlayerPrefs.GetInt("bonusMove") + PlayerPrefs.GetInt("bonusDestroy") + PlayerPrefs.GetInt("bonusRandom"));
	}

	// With the reward closed by back the level stays loaded, so Restart works, and the restart reads the
	// booster counts again, so the won booster is used, not lost.
	[Fact]
	public void RewardBoosterKeptAfterRestart()
	{
		Win("result3");
		Assert.Contains("scene: _eSceneGameOver\n", Do("key Escape", "wait 2", "show"));
		string shown = Do("click _goBtnRestartOrHome", "wait 4", "show");
		Assert.Contains("jewel0 jewel1 jewel0\njewel1 jewel0 jewel1\n", shown);
		Do("click _goBonusMove", "wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("bonusMove"));
		shown = Do("drag 1 2 down", "wait 7", "show");
		Assert.Contains("scene: _eSceneGame\n", shown);
		Assert.Contains("_goModeLblMoves: 1\n", shown);
	}

	// A paused level that ended on the result screen no longer counts as the open game: back from About
	// goes to the menu.
	[Fact]
	public void AboutBackGoesToMenuAfterLevel()
	{
		Win("result1", true);
		Do("key Escape", "wait 4", "key Escape", "wait 4", "click _goBtnAbout", "wait 3");
		Assert.Contains("scene: _eSceneMenu", Do("key Escape", "wait 4"));
	}
}
