using UnityEngine;

/// <summary>
/// Sits on the manager object with the four configs beside it: loads the text table and counts
/// the level files at start, and fills the one LevelConfig each time a level is asked for.
/// </summary>
public class ConfigManager : MonoBehaviour {

	public AppConfig		_confApp;
	public GameConfig		_confGame;
	public LevelConfig		_confLevel;
	public TextConfig		_confText;

	// Resources paths: the text table and the level files ("Stage_00/levels1", "...2", ...).
	private const string	_sTextsPath		= "TextConfigData";
	private const string	_sLevelsPath	= "Stage_00/levels";

	/// <summary>
	/// Must run before the scenes init: they read the texts and TmpData._iTotalLevels.
	/// </summary>
	public void Init() {
		_confApp	= GetComponent<AppConfig>();
		_confGame	= GetComponent<GameConfig>();
		_confLevel	= GetComponent<LevelConfig>();
		_confText	= GetComponent<TextConfig>();

		_confText.loadConfig(Resources.Load<TextConfigData>(_sTextsPath));

		// One level per file, numbered from 1 without gaps.
		int _iCount = 0;
		while(Resources.Load<Level>(_sLevelsPath + (_iCount + 1)) != null) {
			_iCount++;
		}
		TmpData._iTotalLevels = _iCount;
	}

	/// <summary>
	/// Every caller gets the same LevelConfig, refilled from the file on each call (a start loads
	/// it four times). The flag is always false in the game: only the shipped levels exist.
	/// </summary>
	public LevelConfig loadLevelWithPath(string _sPath, bool _bCustomLevel) {
		_confLevel.loadLevelFromAssetData(Resources.Load<Level>(_sPath), _confGame);
		return _confLevel;
	}
}
