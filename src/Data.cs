using UnityEngine;

/// <summary>
/// Progress and settings kept in PlayerPrefs under the key names of ProtectedConfig. A level
/// score of 0 (never stored) means locked, 1 means unlocked but never played.
/// </summary>
public static class Data {

	private const int		_iEnable			= 0;	// "music" is 0 when sound is on
	private const string	_sMusicSettings		= "music";
	private const string	_sLevelScore		= "levelScore";
	private const string	_sLevelEarnedStars	= "levelEarnedStars";

	public static int LoadLevelScore(int _iLevel) {
		return PlayerPrefs.GetInt(_sLevelScore + _iLevel, 0);
	}

	public static int LoadLevelEarnedStars(int _iLevel) {
		return PlayerPrefs.GetInt(_sLevelEarnedStars + _iLevel, 0);
	}

	/// <summary>
	/// Stores what it is given; the result screen decides when to call it.
	/// </summary>
	public static void SaveLevelScore(int _iLevel, int _iScore, int _iStars) {
		PlayerPrefs.SetInt(_sLevelScore + _iLevel, _iScore);
		PlayerPrefs.SetInt(_sLevelEarnedStars + _iLevel, _iStars);
		PlayerPrefs.Save();
	}

	public static bool LoadMusicSettings() {
		return PlayerPrefs.GetInt(_sMusicSettings, _iEnable) == _iEnable;
	}
}
