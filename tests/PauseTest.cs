using Xunit;

public class PauseTest : GameTest
{
	string Play(string file)
	{
		Start();
		Do("click _goBtnPlay", "wait 3");
		TmpData._iLevelId = 1;
		TmpData._sLevelPath = "Test/" + file;
		Scenes.SetSceneGame(TmpData._sLevelPath, false);
		return Do("wait 3", "click _goWinGoal", "wait 2");
	}

	// Pause by Escape, the pause button or the app going to background; Escape resumes and play goes on.
	[Theory]
	[InlineData("key Escape")]
	[InlineData("click _goPauseBtn")]
	[InlineData("pause")]
	public void PausesAndResumes(string pause)
	{
		Play("result1");
		Assert.Contains("scene: _eSceneGamePause", Do(pause, "wait 2", "resume"));
		Assert.Equal(GameState.pause, SceneGame.getGameState());
		Assert.Contains("scene: _eSceneGame", Do("key Escape", "wait 2"));
		Assert.Equal(GameState.play, SceneGame.getGameState());
		Assert.Contains("scene: _eSceneGameOver", Do("drag 1 2 down", "wait 3"));
	}

	// Restart and Select level ask first; Yes does what was asked, No closes the question.
	[Theory]
	[InlineData("_goBtnRestart", "Restart", "_goBtnConfirmYes", "scene: _eSceneGame\n", "_goModeLblMoves: 2\n")]
	[InlineData("_goBtnRestart", "Restart", "_goBtnConfirmNo", "scene: _eSceneGamePause\n", "_goModeLblMoves: 1\n")]
	[InlineData("_goBtnSelectLevel", "Back to menu", "_goBtnConfirmYes", "scene: _eSceneSelectLevel\n", "1.BtnLevel")]
	[InlineData("_goBtnSelectLevel", "Back to menu", "_goBtnConfirmNo", "scene: _eSceneGamePause\n", "_goModeLblMoves: 1\n")]
	public void ConfirmsRestartAndSelectLevel(string button, string question, string answer, string scene, string seen)
	{
		Play("result2");
		Do("drag 1 2 down", "wait 3", "key Escape", "wait 2");
		Assert.Contains("_goTxtQuestion: " + question + "\n", Do("click " + button, "show"));
		string shown = Do("click " + answer, "wait 4", "show");
		Assert.Contains(scene, shown);
		Assert.Contains(seen, shown);
		Assert.DoesNotContain("_goTxtQuestion", shown);
	}

	// Instructions open from the pause and back returns to the pause.
	[Fact]
	public void InstructionsReturnToPause()
	{
		Play("result1");
		Do("key Escape", "wait 2");
		Assert.Contains("scene: _eSceneInstruction", Do("click _goBtnInstructions", "wait 3"));
		Assert.Contains("scene: _eSceneGamePause", Do("key Escape", "wait 3"));
	}
}
