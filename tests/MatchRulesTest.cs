using System.Linq;
using UnityEngine;
using Xunit;
using static BoardTest;

public class MatchRulesTest : GameTest
{
	// Rule: four in a row makes a vertical bomb, four in a column a horizontal one, L/T a classic bomb, five a spectrum.
	[Theory]
	[InlineData("boardRow4", "drag 2 0 up", "bombVertical0")]
	[InlineData("boardCol4", "drag 1 2 right", "bombHorizontal0")]
	[InlineData("boardL", "drag 2 0 up", "bombClassic0")]
	[InlineData("boardRow5", "drag 2 0 up", "bombSpectrum")]
	public void ShapeMakesItsBomb(string level, string drag, string bomb)
	{
		Play(level);
		Do(drag, "wait 3");
		Assert.Equal(new[] { bomb }, Commands.Board().SelectMany(r => r.Split(' ')).Where(s => s.StartsWith("bomb")));
	}

	// Rule: what a matched bomb, or two bombs swapped together, clears (top row first, '.' cleared).
	[Theory]
	[InlineData("boardVBomb", "drag 2 0 up", ".xxxx/.xxxx/.xxxx/...xx/.xxxx")]
	[InlineData("boardHBomb", "drag 2 0 up", "xxxxx/xxxxx/xxxxx/...../xxxxx")]
	[InlineData("boardCBomb", "drag 2 0 up", "xxxxx/xxxxx/..xxx/...xx/..xxx")]
	[InlineData("boardHV", "drag 0 1 right", "x.xxx/x.xxx/x.xxx/...../x.xxx")]
	[InlineData("boardCC", "drag 0 1 right", "xxxxx/....x/....x/....x/....x")]
	[InlineData("boardCV", "drag 0 1 right", "...xx/...xx/...xx/...xx/...xx")]
	public void BombClearsItsReach(string level, string drag, string cleared)
	{
		Play(level);
		Assert.Equal(cleared, Cleared(drag));
	}

	// Rule: ropes 202/200 on matched jewels and boxes 102/100 beside them show 3/1 levels; each hit takes one (the broken box lets a jewel fall in).
	[Fact]
	public void BoxesAndRopesLoseOneLevelAHit()
	{
		Play("boardBoxRope");
		Assert.Equal("3 1 3 1", Levels());
		Do("drag 2 0 up", "wait 3");
		Assert.Equal("2 0 2 0", Levels());
	}

	static string Levels() => string.Join(" ", new[] { (0, 1), (1, 1), (2, 2), (3, 1) }.Select(c => Commands.Jewels().FirstOrDefault(j => j._iX == c.Item1 && j._iY == c.Item2))
		.Select(j => new[] { j._components._goRopeLevel1, j._components._goRopeLevel2, j._components._goRopeLevel3,
			j._components._goBoxLevel1, j._components._goBoxLevel2, j._components._goBoxLevel3 }.Count(g => g.activeSelf).ToString()));

	// Rule: 3, 6 and 9 chained groups queue "Nicely done!", "Excellent!" and the perfect message, each with its sound
	// and shown for its 2 s before the next one starts (@ the whole second it starts).
	[Theory]
	[InlineData(2, "")]
	[InlineData(6, "_goNicelyDone/_acGreat@0 _goExcellent/_acExcellent@2")]
	[InlineData(9, "_goNicelyDone/_acGreat@0 _goExcellent/_acExcellent@2 _goPerfect/_acPerfect@4")]
	public void PraiseAtThreeSixNineGroups(int groups, string played)
	{
		Play("board1");
		MessageController messages = Object.FindObjectsOfType<MessageController>().First();
		AudioSource sound = messages.GetComponent<AudioSource>();
		for (int i = 0; i < groups; i++) messages.updateCounter();
		string seen = "";
		for (float t = Time.time; Time.time - t < 8f; Commands.Step())
			foreach (string name in new[] { "_goNicelyDone", "_goExcellent", "_goPerfect" })
				if (Shown(name) && sound.isPlaying && !seen.Contains(name)) seen += " " + name + "/" + sound.clip.name + "@" + (int)(Time.time - t);
		Assert.Equal(played, seen.Trim());
	}
}
