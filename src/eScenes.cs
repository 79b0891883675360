/// <summary>
/// The screens ScenesController switches between; _eSceneEmpty before the first one is shown.
/// </summary>
public enum eScenes
{
	_eSceneEmpty,
	_eSceneMenu,
	_eSceneSelectLevel,
	_eSceneGame,
	_eSceneGamePause,
	_eSceneGameOver,
	_eSceneInstruction,
	_eSceneAbout,
	_eSceneLevel,
	_eSceneLuckyWheel
}
