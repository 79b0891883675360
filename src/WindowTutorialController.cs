using UnityEngine;
using TMPro;

/// <summary>
/// The rules window of the level being played (SceneGame.showRules / hideRules): the rules of its
/// mode, texts 24-28 under the title 29.
/// </summary>
public class WindowTutorialController : MonoBehaviour {

	public GameObject _goTxtTitle;		// 29
	public GameObject _goTxtRules;		// 24 moves, 25 time, 26 blocks, 27 downfall, 28 escape

	private AppController _appController;
	private TextMeshPro _fntTitle;
	private TextMeshPro _fntRules;

	public void init() {
		_appController = FindObjectsOfType<AppController>()[0];
		_fntTitle = _goTxtTitle.GetComponent<TextMeshPro>();
		_fntTitle.font = _appController.SwapFontAsset(_fntTitle.font);
		_fntRules = _goTxtRules.GetComponent<TextMeshPro>();
		_fntRules.font = _appController.SwapFontAsset(_fntRules.font);
		gameObject.SetActive(false);
	}

	// the mode is picked in SceneGame's order: time, downfall, escape, blocks, else moves
	public void Show(ConfigManager _config, LevelConfig _level) {
		TextConfig _texts = _config._confText;
		int _iRules = TextConfig._TEXT_RULES_MOVE;
		if (_level._bModeTime) {
			_iRules = TextConfig._TEXT_RULES_TIME;
		} else if (_level._bModeDownfall) {
			_iRules = TextConfig._TEXT_RULES_DOWNFALL;
		} else if (_level._bModeEscape) {
			_iRules = TextConfig._TEXT_RULES_ESCAPE;
		} else if (_level._bModeBlocks) {
			_iRules = TextConfig._TEXT_RULES_BLOCK;
		}
		_fntTitle.text = _texts.getString(TextConfig._TEXT_RULES);
		_fntRules.text = _texts.getString(_iRules);
		gameObject.SetActive(true);
	}

	public void Hide() {
		gameObject.SetActive(false);
	}
}
