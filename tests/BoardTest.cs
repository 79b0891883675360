using System;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class BoardTest : GameTest
{
	/// <summary>Starts tests/data/<level>.json as the level button does, then closes the goal panel.</summary>
	internal static string Play(string level, int seed = 1)
	{
		Commands.Start(seed);
		Commands.Run("wait 3");
		TmpData._iLevelId = 1;
		TmpData._sLevelPath = "Test/" + level;
		Commands.Scenes.SetSceneGame(TmpData._sLevelPath, false);
		return string.Concat(new[] { "wait 3", "click _goWinGoal", "wait 1" }.Select(Commands.Run));
	}

	internal static string Board() => string.Join("\n", Commands.Board());

	internal static bool Shown(string name) => UnityEngine.Object.FindObjectsOfType<TextMeshPro>().Any(t => t.gameObject.activeInHierarchy && t.gameObject.name == name);

	/// <summary>Runs frames until `done` holds; the game time it took, or -1 after `seconds`.</summary>
	internal static float Until(Func<bool> done, float seconds = 3f)
	{
		float start = Time.time;
		while (!done()) { if (Time.time - start > seconds) return -1f; Commands.Step(); }
		return Time.time - start;
	}

	/// <summary>The board, '.' for a cleared cell and 'x' for a jewel, at the frame most cells stand cleared after `drag`.</summary>
	internal static string Cleared(string drag)
	{
		Commands.Run(drag);
		string most = "";
		for (float t = Time.time; Time.time - t < 3f; Commands.Step())
		{
			string now = string.Join("/", Commands.Board().Skip(1).Select(r => string.Concat(r.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(c => c == "." ? '.' : 'x'))));
			if (now.Count(c => c == '.') > most.Count(c => c == '.')) most = now;
		}
		return most;
	}

	static string Hinted() => string.Join(" ", Commands.Jewels().Where(j => j.GetComponent<Animation>().IsPlaying("jewelHint")).Select(j => j._iX + "," + j._iY).OrderBy(s => s));

	// Job: a swap that lines up three destroys them, scores 3 x 1 x 20 and the column above falls and refills.
	[Fact]
	public void MatchingSwapScoresAndRefills()
	{
		Play("board1");
		string before = Board();
		string shown = Do("drag 2 0 up", "wait 3", "show");
		Assert.Contains("_goScore: 000060", shown);
		Assert.Contains("_goModeLblMoves: 19", shown);
		Assert.NotEqual(before, Board());
		Assert.StartsWith("jewel2 jewel3 jewel4 jewel2", Commands.Board()[4]);
		Assert.DoesNotContain(".", Board());
	}

	// Job: a swap that matches nothing swaps back: board, score and moves as they were.
	[Fact]
	public void NonMatchingSwapSwapsBack()
	{
		Play("board1");
		string before = Board();
		string shown = Do("drag 4 4 left", "wait 2", "show");
		Assert.Equal(before, Board());
		Assert.Contains("_goScore: 000000", shown);
		Assert.Contains("_goModeLblMoves: 20", shown);
		Assert.Equal("_acSwapBack", Scenes._scrSceneGame._scrGame.GetComponent<AudioSource>().clip.name);
	}

	// Job: a spectrum swapped with a colour-1 jewel sends a fireball to each of the five and destroys them.
	[Fact]
	public void SpectrumFiresFireballs()
	{
		Play("boardSpectrum");
		Do("drag 2 0 up");
		Assert.NotEqual(-1f, Until(() => UnityEngine.Object.FindObjectsOfType<Fireball>().Count(f => f.gameObject.activeInHierarchy) == 5));
		Assert.Equal("x.xxx/.xxxx/xxxx./xx.xx/xx..x", Cleared("wait 0.02"));
		Assert.Equal(0, UnityEngine.Object.FindObjectsOfType<Fireball>().Count(f => f.gameObject.activeInHierarchy));
	}

	// Job: blocks under matched jewels take a hit each; broken ones are counted off the goal label.
	[Fact]
	public void BlocksBreakAndCount()
	{
		Play("boardBlocks");
		Assert.Contains("_goModeLblBlocksBlocks: 4", Do("show"));
		string shown = Do("drag 2 0 up", "wait 3", "show");
		Assert.Contains("_goModeLblBlocksBlocks: 2", shown);
		Assert.Equal("1,1 block/0|4,4 block/0", string.Join("|", UnityEngine.Object.FindObjectsOfType<Block>().Where(b => b._goSprBlock.activeInHierarchy)
			.Select(b => b._iX + "," + b._iY + " " + b._goSprBlock.GetComponent<tk2dSprite>().spriteName).OrderBy(s => s)));
	}

	// Job: GameConfig._fHintDelay idle seconds (+2 the first time) after the goal panel closes, the jewels of a possible move play "jewelHint".
	[Fact]
	public void HintPlaysAfterTheDelay()
	{
		Play("board1");
		float delay = UnityEngine.Object.FindObjectsOfType<GameConfig>().First()._fHintDelay + 2f;
		Assert.InRange(Until(() => Hinted() != "", 10f), delay - 1f, delay - 0.5f);
		Assert.Equal("0,1 1,1 2,0", Hinted());
	}

	// Job: a board with no move shows "No more moves!" and reshuffles the same jewels into a board with a move.
	[Fact]
	public void StuckBoardReshuffles()
	{
		Start();
		TmpData._sLevelPath = "Test/boardStuck";
		Scenes.SetSceneGame(TmpData._sLevelPath, false);
		Until(() => Commands.Board().Count > 0);
		string stuck = Board();
		Assert.NotEqual(-1f, Until(() => Shown("_goNoMoreMoves"), 5f));
		Do("wait 3", "click _goWinGoal", "wait 1");
		Assert.NotEqual(stuck, Board());
		Assert.Equal(stuck.Split(' ', '\n').OrderBy(s => s), Board().Split(' ', '\n').OrderBy(s => s));
		Assert.NotEqual(-1f, Until(() => Hinted() != "", 10f));
	}

	// Job: three groups made by one cascade show "Nicely done!" (text 42) with its sound.
	[Fact]
	public void CascadeOfThreeGroupsPraises()
	{
		Play("boardChain");
		Do("drag 3 2 left");
		Assert.NotEqual(-1f, Until(() => Shown("_goNicelyDone")));
		Assert.Contains("_goNicelyDone: Nicely done!", Do("show"));
		AudioSource sound = UnityEngine.Object.FindObjectsOfType<MessageController>().First().GetComponent<AudioSource>();
		Assert.True(sound.isPlaying);
		Assert.Equal("_acGreat", sound.clip.name);
	}
}
