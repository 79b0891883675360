using Xunit;

public class StartTest : GameTest
{
	[Fact]
	public void StartsOnTheMenu()
	{
		Start();
		string shown = Do("show");
		Assert.Contains("scene: _eSceneMenu", shown);
		Assert.Contains("_goQuitLabel: Do you really want to quit?", shown);
	}
}
