using UnityEngine;
using TMPro;

/// <summary>
/// The goal panel shown when a level starts: the level, the score to reach, the mode's target and
/// the moves or time given. SceneGame hides it (tap: ButtonHideLevelGoals, or after a few seconds).
/// </summary>
public class WindowGoalController : MonoBehaviour {

	public GameObject _goTxtTitle;		// 21
	public GameObject _goTxtLevel;		// 5 + level
	public GameObject _goTxtScore;		// 16 + minimum score + 22
	public GameObject _goTxtGoal;		// blocks 17, downfall 18 + 20, escape 23 + 19
	public GameObject _goTxtLimit;		// moves + 49, or the time m:ss

	private AppController _appController;
	private TextMeshPro _fntTitle;
	private TextMeshPro _fntLevel;
	private TextMeshPro _fntScore;
	private TextMeshPro _fntGoal;
	private TextMeshPro _fntLimit;

	public void init() {
		_appController = FindObjectsOfType<AppController>()[0];
		_fntTitle = initText(_goTxtTitle);
		_fntLevel = initText(_goTxtLevel);
		_fntScore = initText(_goTxtScore);
		_fntGoal = initText(_goTxtGoal);
		_fntLimit = initText(_goTxtLimit);
		gameObject.SetActive(false);
	}

	private TextMeshPro initText(GameObject _go) {
		TextMeshPro _fnt = _go.GetComponent<TextMeshPro>();
		_fnt.font = _appController.SwapFontAsset(_fnt.font);
		return _fnt;
	}

	/// <summary>
	/// The mode is picked in SceneGame's order: time, downfall, escape, blocks, else moves. A restart
	/// or the next level shows the same panel as a first start.
	/// </summary>
	public void Show(ConfigManager _config, LevelConfig _level, bool restart, bool next) {
		TextConfig _texts = _config._confText;
		_fntTitle.text = _texts.getString(TextConfig._TEXT_GOLAS);
		_fntLevel.text = _texts.getString(TextConfig._TEXT_LEVEL) + " " + TmpData._iLevelId;
		_fntScore.text = _texts.getString(TextConfig._TEXT_GET) + " " + _level._iScoreMinimum + " " + _texts.getString(TextConfig._TEXT_POINTS);
		_fntLimit.text = _level._iMoves + " " + _texts.getString(TextConfig._TEXT_MOVES);
		_fntGoal.text = string.Empty;

		if (_level._bModeTime) {
			_fntLimit.text = (_level._iSeconds / 60) + ":" + (_level._iSeconds % 60).ToString("00");
		} else if (_level._bModeDownfall) {
			_fntGoal.text = _texts.getString(TextConfig._TEXT_BRING) + " " + _level._iDownfallCount + " " + _texts.getString(TextConfig._TEXT_DOWNFALL);
		} else if (_level._bModeEscape) {
			_fntGoal.text = _texts.getString(TextConfig._TEXT_CATCH) + " " + _level._iEscaperCount + " " + _texts.getString(TextConfig._TEXT_ESCAPE);
		} else if (_level._bModeBlocks) {
			_fntGoal.text = _texts.getString(TextConfig._TEXT_BREAK) + " " + _level._iBlocksCount;
		}
		_goTxtGoal.SetActive(_fntGoal.text != string.Empty);

		gameObject.SetActive(true);
		transform.localPosition = Vector3.zero;
		GetComponent<Animation>().Play();
	}

	// back to where SceneGame parks it (resetVar), and off
	public void Hide() {
		transform.localPosition = new Vector3(0, 20, 0);
		gameObject.SetActive(false);
	}
}
