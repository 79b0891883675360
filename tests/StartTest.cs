/*
 * A fresh start opens the menu with music on and the quit prompt closed.
 */
using Xunit;

public class StartTest : GameTest
{
	[Fact]
	public void StartsOnTheMenu()
	{
		Start();
		string shown = Do("show");
		Assert.Contains("scene: _eSceneMenu", shown);
		// The trailing newline pins the full button list and its order.
		Assert.Contains("buttons: _goBtnPlay _goBtnMusic[IMG_music_on] _goBtnInstructions _goBtnAbout _goBtnQuit\n", shown);
		Assert.DoesNotContain("_goQuitLabel", shown);
	}
}
