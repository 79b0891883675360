using UnityEngine;
using TMPro;

/// <summary>
/// A level button of the level select grid: its number, a lock while the level is closed, and the
/// stars earned on it. Level 1 is always open; another level opens once a score is stored for it
/// (1 = unlocked, not played yet).
/// </summary>
public class ButtonLevel : Button {

	public GameObject	_goNumber;
	public GameObject	_goLock;
	public GameObject	_goStar1;
	public GameObject	_goStar2;
	public GameObject	_goStar3;

	private int			_iLevelNum;
	private TextMeshPro	_fntNumber;
	private tk2dSprite[]	_sprStars;

	// buttons per page of the grid (SceneSelectLevel.initLevels)
	private const int	_iButtonsPerPage = 12;

	public override void Init() {
		base.Init();
		_fntNumber = _goNumber.GetComponent<TextMeshPro>();
		_sprStars = new tk2dSprite[] { _goStar1.GetComponent<tk2dSprite>(), _goStar2.GetComponent<tk2dSprite>(), _goStar3.GetComponent<tk2dSprite>() };
	}

	/// <summary>
	/// Takes the prefab's message wiring and works out the level number from the grid names: the
	/// page group "<page>.Levels" and the button "<n>.BtnLevel" (n counts from 1 on each page).
	/// </summary>
	public void SetPropertiesFromPrefab(Transform prefab) {
		tk2dUIItem _item = GetComponent<tk2dUIItem>();
		_item.sendMessageTarget = prefab.GetComponent<tk2dUIItem>().sendMessageTarget;
		_item.SendMessageOnClickMethodName = prefab.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName;

		int _iPage = int.Parse(transform.parent.name.Split('.')[0]);
		int _iIndex = int.Parse(name.Split('.')[0]);
		_iLevelNum = (_iPage - 1) * _iButtonsPerPage + _iIndex;
	}

	// number, lock and stars from the stored progress
	public void Reload() {
		bool _bUnlocked = IsUnlocked();
		_fntNumber.text = string.Empty + _iLevelNum;
		_goNumber.SetActive(_bUnlocked);
		_goLock.SetActive(!_bUnlocked);

		int _iStars = Data.LoadLevelEarnedStars(_iLevelNum);
		for (int i = 0; i < _sprStars.Length; i++) {
			_sprStars[i].gameObject.SetActive(_bUnlocked);
			// "0" earned, "1" not, as on the game's star bar
			_sprStars[i].SetSprite(i < _iStars ? "SPR_levelstars/0" : "SPR_levelstars/1");
		}
	}

	public bool IsUnlocked() {
		return _iLevelNum == 1 || Data.LoadLevelScore(_iLevelNum) > 0;
	}

	public int GetLevelNum() {
		return _iLevelNum;
	}
}
