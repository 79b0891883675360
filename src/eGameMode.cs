/// <summary>
/// Level mode picked by SceneGame.setGameProperty; undef until a level is set up.
/// </summary>
public enum eGameMode
{
	undef,
	moves,
	time,
	block,
	downfall,
	escape
}
