using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectTest : GameTest
{
	// Play shows 13 level buttons on two pages: level 1 open, the rest locked on fresh prefs.
	[Fact]
	public void FreshPrefsOpenOnlyLevelOne()
	{
		Start();
		string shown = Do("click _goBtnPlay", "wait 3", "show");
		Assert.Contains("scene: _eSceneSelectLevel", shown);
		Assert.Contains("_goNumber: 1\n", shown);
		Assert.Contains(" 1.BtnLevel[SPR_levelstars/1] 2.BtnLevel(locked)", shown);
		Assert.Contains(" 12.BtnLevel(locked) UpArrow DownArrow 1.set[IMG_nav] 2.set[IMG_nav2]", shown);
		Assert.Equal(Enumerable.Range(1, 13), Scenes.GetSelectLevelScene()._components._goBtnLevels.Select(b => b.GetComponent<ButtonLevel>().GetLevelNum()));
	}

	// The arrow, the page dot and a swipe up/down move between the two pages.
	[Theory]
	[InlineData("click UpArrow", "click DownArrow")]
	[InlineData("click 2.set", "click 1.set")]
	[InlineData("swipe up", "swipe down")]
	public void PagesMove(string next, string back)
	{
		Start();
		Do("click _goBtnPlay", "wait 3");
		Assert.Contains(" 1.BtnLevel(locked) UpArrow DownArrow 1.set[IMG_nav2] 2.set[IMG_nav]", Do(next, "wait 2", "show"));
		Assert.Contains(" 1.BtnLevel[SPR_levelstars/1] 2.BtnLevel(locked)", Do(back, "wait 2", "show"));
	}

	// With progress stored the stored levels open, and the list opens on the highest one's page.
	[Fact]
	public void StoredProgressOpensLevels()
	{
		Data.SaveLevelScore(2, 1, 0);
		Data.SaveLevelScore(13, 700, 2);
		Start();
		Assert.Contains("_goNumber: 13\nbuttons: _goBtnBack _goKura 1.BtnLevel[SPR_levelstars/0] UpArrow", Do("click _goBtnPlay", "wait 3", "show"));
		Assert.Contains(" 2.BtnLevel[SPR_levelstars/1] 3.BtnLevel(locked)", Do("click DownArrow", "wait 2", "show"));
	}

	// A locked level ignores the press; level 1 starts its board.
	[Fact]
	public void LockedIgnoredLevelOneStarts()
	{
		Start();
		Do("click _goBtnPlay", "wait 3");
		Assert.Equal("", Do("click 2.BtnLevel", "wait 3"));
		string shown = Do("click 1.BtnLevel", "wait 3", "show");
		Assert.Contains("scene: _eSceneGame", shown);
		Assert.Contains("board: 7x7", shown);
		Assert.Equal(1, TmpData._iLevelId);
	}

	// The level preview shows its title and draws the board, pieces of every colour hidden only on holes, and plays it.
	[Fact]
	public void LevelPreviewShowsAndPlays()
	{
		Start();
		Do("click _goBtnPlay", "wait 3");
		Scenes.SetSceneLevel(4);
		string shown = Do("wait 3", "show");
		Assert.Contains("scene: _eSceneLevel", shown);
		Assert.Contains("_goFntTitle: Level 4", shown);
		tk2dBatchedSprite[] pieces = Scenes._scenes._goSceneLevel.GetComponentInChildren<tk2dStaticSpriteBatcher>().batchedSprites;
		Assert.Equal(56, pieces.Length);
		Assert.Equal(2, pieces.Count(p => p.localScale.Equals(Vector3.zero)));
		int[] jewels = Enumerable.Range(0, 7).Select(i => pieces[0].spriteCollection.GetSpriteIdByName("jewel" + i)).ToArray();
		Assert.Equal(jewels.Order(), pieces.Select(p => p.spriteId).Distinct().Order());
		Assert.Contains("board: 7x8", Do("click _goBtnPlay", "wait 3", "show"));
	}
}
