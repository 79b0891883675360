/// <summary>
/// State of a level as SceneGame sees it (SceneGame.getGameState). Not Game's private nested
/// GameState, which shadows this name inside Game.
/// </summary>
public enum GameState
{
	init,
	play,
	pause,
	happy,
	win,
	lose
}
