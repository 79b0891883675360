using System.Linq;
using UnityEngine;
using Xunit;

public class BoostersTest : GameTest
{
	string Play(string stock, int count)
	{
		PlayerPrefs.SetInt(stock, count);
		Start();
		TmpData._iLevelId = 1;
		TmpData._sLevelPath = "Test/modesMoves";
		Scenes.SetSceneGame(TmpData._sLevelPath, false);
		return Do("wait 3", "click _goWinGoal", "wait 2", "show");
	}

	// Random booster (key A or its button): six scarabs hit six jewels; stock 2 -> 1, no move spent.
	[Theory]
	[InlineData("key A")]
	[InlineData("click _goBonusRandom")]
	public void RandomBoosterHitsSixJewels(string command)
	{
		Assert.Contains("_goBonusRandomLabel: 2\n", Play("bonusRandom", 2));
		string shown = Do(command, "show");
		Assert.Equal(6, Object.FindObjectsOfType<RandomScarab>().Length);
		Assert.Contains("_goBonusRandomLabel: 1\n", shown);
		Assert.Equal(1, PlayerPrefs.GetInt("bonusRandom"));
		shown = Do("wait 4", "show");
		Assert.True(int.Parse(shown.Split("_goScore: ")[1].Substring(0, 6)) >= 6 * 20);
		Assert.Contains("_goModeLblMoves: 1\n", shown);
	}

	// Destroy booster (key S or its button), then a click: that jewel goes and the one above falls in.
	[Theory]
	[InlineData("key S")]
	[InlineData("click _goBonusDestroy")]
	public void DestroyBoosterRemovesTheClickedJewel(string command)
	{
		Assert.Contains("_goBonusDestroyLabel: 1\n", Play("bonusDestroy", 1));
		Assert.Equal("jewel3", Commands.Board()[2].Split(' ', System.StringSplitOptions.RemoveEmptyEntries)[2]);
		string shown = Do(command, "tap 2 2", "wait 3", "show");
		Assert.Equal("jewel3", Commands.Board()[3].Split(' ', System.StringSplitOptions.RemoveEmptyEntries)[2]);
		Assert.Contains("_goScore: 000020\n", shown);
		Assert.Contains("_goBonusDestroyLabel: 0\n", shown);
		Assert.Equal(0, PlayerPrefs.GetInt("bonusDestroy", -1));
	}

	// Extra move booster (key D or its button): the next swap costs no move, so the one-move level goes on.
	[Theory]
	[InlineData("key D")]
	[InlineData("click _goBonusMove")]
	public void ExtraMoveBoosterMakesTheNextSwapFree(string command)
	{
		Assert.Contains("_goBonusMoveLabel: 1\n", Play("bonusMove", 1));
		string shown = Do(command, "drag 2 0 right", "wait 3", "show");
		Assert.Contains("scene: _eSceneGame\n", shown);
		Assert.Contains("_goModeLblMoves: 1\n", shown);
		Assert.Contains("_goBonusMoveLabel: 0\n", shown);
		Assert.Equal(0, PlayerPrefs.GetInt("bonusMove", -1));
	}

	// No stock: keys and buttons do nothing, nothing is written, and the swap spends the only move.
	[Fact]
	public void BoostersWithoutStockDoNothing()
	{
		Play("bonusRandom", 0);
		string shown = Do("key A", "key S", "key D", "click _goBonusRandom", "click _goBonusDestroy", "click _goBonusMove", "tap 2 2", "wait 2", "show");
		Assert.Empty(Object.FindObjectsOfType<RandomScarab>());
		Assert.Contains("_goScore: 000000\n", shown);
		Assert.Equal(0, PlayerPrefs.GetInt("bonusRandom", -1));
		Assert.Equal(-1, PlayerPrefs.GetInt("bonusDestroy", -1));
		Assert.Contains("_eSceneGameOver", Do("drag 2 0 right", "wait 3", "show"));
	}
}
