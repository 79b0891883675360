/// <summary>
/// What the running app remembers between scenes: the level being played and how many exist.
/// </summary>
public static class TmpData {

	public static int		_iLevelId;		// 1-based number of the level being played or shown
	public static int		_iTotalLevels;	// number of level files, set by ConfigManager.Init
	public static string	_sLevelPath;	// Resources path of that level, "Stage_00/levels<N>"
}
