using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ModesTest : GameTest
{
	string Play(string level)
	{
		Start();
		TmpData._iLevelId = 1;
		TmpData._sLevelPath = "Test/" + level;
		Scenes.SetSceneGame(TmpData._sLevelPath, false);
		return Do("wait 3", "click _goWinGoal", "wait 2", "show");
	}

	string UntilResult(string shown = "")
	{
		for (int i = 0; i < 15 && !shown.Contains("_eSceneGameOver"); i++) shown += Do("wait 1", "show");
		return shown + Do("wait 4", "show");
	}

	static string Label(GameObject label) => label.GetComponent<TMPro.TextMeshPro>().text;

	static SceneGameComponents Shown => Scenes._scrSceneGame._components;

	static int Number(string shown, string label) => int.Parse(Regex.Matches(shown, label + @": \D*(\d+)").Last().Groups[1].Value);

	// Moves: the swap spends the last move, then the result by score; the win scores exactly the minimum (60).
	[Theory]
	[InlineData("modesMoves", "You win!")]
	[InlineData("modesMovesLose", "You lose")]
	public void MovesModeEndsByScoreOnTheLastMove(string level, string title)
	{
		string shown = Play(level);
		Assert.Contains("_goModeLblMoves: 1\n", shown);
		Assert.Contains("_goModeLblMovesCaption: Moves\n", shown);
		shown = UntilResult(Do("drag 2 0 right"));
		Assert.Equal("0", Label(Shown._goModeLblMoves));
		Assert.Contains("scene: _eSceneGameOver", shown);
		Assert.Contains("_goFntTitle: " + title, shown);
		Assert.Contains("_goFntScore: 60\n", shown);
	}

	// Time: the clock counts down; at 0 the result comes (no points: a loss).
	[Fact]
	public void TimeModeEndsWhenTheClockRunsOut()
	{
		int before = Number(Play("modesTime"), "_goModeLblTime");
		string shown = Do("wait 2", "show");
		Assert.True(Number(shown, "_goModeLblTime") < before);
		shown = UntilResult(shown);
		Assert.Contains("scene: _eSceneGameOver", shown);
		Assert.Contains("_goFntTitle: You lose", shown);
	}

	// Blocks: the blast breaks both blocks (win), or the only move leaves the block (loss).
	[Theory]
	[InlineData("modesBlocks", "drag 2 1 up", "0", "You win!")]
	[InlineData("modesBlocksLose", "drag 2 0 right", "1", "You lose")]
	public void BlocksModeEndsOnBlocksOrMoves(string level, string move, string blocks, string title)
	{
		Play(level);
		string shown = UntilResult(Do(move));
		Assert.Equal(blocks, Label(Shown._goModeLblBlocksBlocks));
		Assert.Contains("scene: _eSceneGameOver", shown);
		Assert.Contains("_goFntTitle: " + title, shown);
	}

	// Escape: a move brings an escaper out of the generator; the blast catches it and wins.
	[Fact]
	public void EscapeModeCatchingEveryEscaperWins()
	{
		Assert.DoesNotContain("fairy", Play("modesEscape"));
		string shown = Do("drag 2 0 right", "wait 2", "show");
		Assert.Matches(@"\n(\S+\s+){8}fairy\d", shown.Substring(shown.IndexOf("board:")));
		Assert.Contains("_goModeLblEscapeEscp: 1\n", shown);
		shown = UntilResult(Do("drag 2 0 up"));
		Assert.Equal("0", Label(Shown._goModeLblEscapeEscp));
		Assert.Contains("_goFntTitle: You win!", shown);
	}

	// Escape: an escaper on the top row is pushed out by the next move and the level is lost.
	[Fact]
	public void EscapeModeEscaperPastTheTopLoses()
	{
		Assert.Matches(@"board: 5x5\n(\S+\s+){4}fairy2", Play("modesEscapeLose"));
		string shown = UntilResult(Do("drag 2 0 right"));
		Assert.Contains("_goFntTitle: You lose", shown);
		Assert.Contains("Moves Counter: 1", shown);
	}

	// Downfall: the piece drops to the bottom row and is collected (win), or the moves run out first (loss).
	[Theory]
	[InlineData("modesDownfall", "drag 2 1 up", "0", "You win!")]
	[InlineData("modesDownfallLose", "drag 2 0 right", "1", "You lose")]
	public void DownfallModeEndsOnCollectionOrMoves(string level, string move, string falls, string title)
	{
		Assert.Contains("_goModeLblDownfallFalls: 1\n", Play(level));
		string shown = UntilResult(Do(move));
		Assert.Equal(falls, Label(Shown._goModeLblDownfallFalls));
		Assert.Contains("_goFntTitle: " + title, shown);
	}

	// Goal modes: five pieces collected at the start give exactly the minimum (1000), which earns the star.
	[Fact]
	public void GoalReachedAtTheMinimumScoreWins()
	{
		Play("modesDownfallExact");
		string shown = UntilResult();
		Assert.Contains("Score Before Happy: 1000", shown);
		Assert.Contains("_goFntTitle: You win!", shown);
	}

	// Happy moment: a win with two moves left fires them off (text 45) and adds points before the result.
	[Fact]
	public void HappyMomentSpendsTheMovesLeftForPoints()
	{
		Play("modesHappy");
		string shown = UntilResult(Do("drag 2 1 up"));
		Assert.Contains("_goMagicMoment: " + Commands.App.GetConfigTexts().getString(45), shown);
		Assert.Contains("_goModeLblBlocksMoves: 1\n", shown);
		Assert.Contains("_goFntTitle: You win!", shown);
		int before = Number(shown, "Score Before Happy");
		Assert.True(before > 1000);
		Assert.True(Number(shown, "_goFntScore") > before);
	}

	// Rules window (no button opens it): showRules pauses and shows the mode's rules, hideRules resumes.
	[Fact]
	public void RulesWindowShowsTheModeRulesWhenCalled()
	{
		Play("modesBlocks");
		Scenes._scrSceneGame.showRules();
		string shown = Do("wait 1", "show");
		Assert.Contains(": Rules\n", shown);
		Assert.Contains(": Break every block under the jewels before you run out of moves.\n", shown);
		Assert.Equal(GameState.pause, SceneGame.getGameState());
		Scenes._scrSceneGame.hideRules();
		Assert.DoesNotContain(": Rules\n", Do("wait 1", "show"));
		Assert.Equal(GameState.play, SceneGame.getGameState());
	}
}
