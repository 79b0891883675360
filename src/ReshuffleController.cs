using UnityEngine;
using System.Collections;

/// <summary>
/// Reshuffles a board that has no possible move: the movable jewels fly into the chest, and once
/// all are inside (Game._bReshuffleIsEnd) they fly out to new cells. Escapers, downfall pieces,
/// boxes and roped jewels keep their places.
/// </summary>
public class ReshuffleController : MonoBehaviour {

	// The chest the jewels gather in; hidden (scale 0) while no reshuffle runs
	public GameObject _goChest;

	// Random layouts tried before settling for one that only has a move
	public int _iMaxTries = 200;

	private enum State {
		idle = 0,
		toBag,
		toBoard
	}
	private State _eState = State.idle;

	private bool _bEnable;
	private Game _scrGame;
	private HintController _scrHintController;
	private ArrayList _alJewels = new ArrayList();

	public void Init(Game _game) {
		_scrGame = _game;
		_scrHintController = _game.GetComponent<HintController>();
		_eState = State.idle;
		_alJewels.Clear();
	}

	/// <summary>
	/// Game calls this on every frame it runs, so the reshuffle advances only while the game does.
	/// </summary>
	public void enableReshuffle() {
		_bEnable = true;
	}

	public bool isProgress() {
		return _eState != State.idle;
	}

	void Update() {
		if (!_bEnable) {
			return;
		}
		_bEnable = false;

		switch (_eState) {
		case State.toBag:
			// Every jewel is in the chest: Jewel then sends them out to their new cells.
			if (!isAnyJewelIn(Jewel.JewelState.reshuffle_go_to_bag)) {
				_scrGame._bReshuffleIsEnd = true;
				_eState = State.toBoard;
			}
			break;
		case State.toBoard:
			bool _bOut = false;
			for (int i = 0; i < _alJewels.Count; i++) {
				if ((_alJewels[i] as Jewel).isJewelOutBag()) {
					_bOut = true;
				}
			}
			if (!_bOut) {
				_goChest.transform.localScale = Vector3.zero;
				_alJewels.Clear();
				_eState = State.idle;
			}
			break;
		}
	}

	/// <summary>
	/// Picks new cells for the movable jewels so that the board has a move and, if possible, no
	/// ready-made line, then sends every jewel to the chest. The grid itself changes when each
	/// jewel leaves the chest (Jewel.startReshuffleShowJewel swaps it into its new cell).
	/// </summary>
	public void PlayReshuffle() {
		ArrayList _alCells = new ArrayList();
		_alJewels.Clear();
		LevelConfig _level = _scrGame.getLevelProp();
		Jewel[,] _jewels = _scrGame.getAllJewels();

		for (int i = 0; i < _level._iTOTAL_COLS; i++) {
			for (int j = 0; j < _level._iTOTAL_ROWS; j++) {
				if (_scrGame.isPossibleToReshuffle(i, j) && !_scrGame.isSpecialObjectToReshuffle(i, j)) {
					_alCells.Add(new Vector2(i, j));
					_alJewels.Add(_jewels[i, j]);
				}
			}
		}

		int[] _iOrder = pickOrder(_alCells);

		_scrGame._bReshuffleIsEnd = false;
		_goChest.transform.localScale = Vector3.one;
		Vector3 _v3Bag = _goChest.transform.position;

		for (int k = 0; k < _alJewels.Count; k++) {
			Jewel _jewel = _alJewels[k] as Jewel;
			Vector2 _v2Cell = (Vector2)_alCells[_iOrder[k]];
			_jewel.startReshuffle((int)_v2Cell.x, (int)_v2Cell.y);
			_jewel.reshuffleProperty(_v3Bag, _scrGame.GetTargetPosition((int)_v2Cell.x, (int)_v2Cell.y));
		}

		_eState = State.toBag;
	}

	/// <summary>
	/// Jewel k goes to cell _iOrder[k]. Each random order is laid on the grid for a test and taken
	/// back; the first with a move and no line wins, else the first with a move, else the last.
	/// </summary>
	private int[] pickOrder(ArrayList _alCells) {
		int[] _iOrder = new int[_alCells.Count];
		int[] _iWithMove = null;

		for (int t = 0; t < _iMaxTries; t++) {
			for (int k = 0; k < _iOrder.Length; k++) {
				_iOrder[k] = k;
			}
			for (int k = _iOrder.Length - 1; k > 0; k--) {
				int _iPick = Random.Range(0, k + 1);
				int _iTmp = _iOrder[k];
				_iOrder[k] = _iOrder[_iPick];
				_iOrder[_iPick] = _iTmp;
			}

			ArrayList _alSwaps = layOrder(_alCells, _iOrder);
			bool _bMove = _scrHintController.getHintConmbination().Count > 0;
			bool _bLine = hasLine();
			// Undo in reverse order, which brings back the jewels and their _iX/_iY.
			for (int s = _alSwaps.Count - 1; s >= 0; s--) {
				int[] _iSwap = (int[])_alSwaps[s];
				_scrGame.ChangeSwapMatrix(_iSwap[0], _iSwap[1], _iSwap[2], _iSwap[3]);
			}

			if (_bMove && !_bLine) {
				return _iOrder;
			}
			if (_bMove && _iWithMove == null) {
				_iWithMove = (int[])_iOrder.Clone();
			}
		}

		return _iWithMove != null ? _iWithMove : _iOrder;
	}

	/// <summary>
	/// Swaps each jewel into its cell in turn, the same swaps Jewel makes on leaving the chest.
	/// </summary>
	private ArrayList layOrder(ArrayList _alCells, int[] _iOrder) {
		ArrayList _alSwaps = new ArrayList();
		for (int k = 0; k < _alJewels.Count; k++) {
			Jewel _jewel = _alJewels[k] as Jewel;
			Vector2 _v2Cell = (Vector2)_alCells[_iOrder[k]];
			int[] _iSwap = new int[] { _jewel._iX, _jewel._iY, (int)_v2Cell.x, (int)_v2Cell.y };
			_scrGame.ChangeSwapMatrix(_iSwap[0], _iSwap[1], _iSwap[2], _iSwap[3]);
			_alSwaps.Add(_iSwap);
		}
		return _alSwaps;
	}

	/// <summary>
	/// True when three or more jewels of one colour already stand in a row or column.
	/// </summary>
	private bool hasLine() {
		LevelConfig _level = _scrGame.getLevelProp();
		for (int i = 0; i < _level._iTOTAL_COLS; i++) {
			for (int j = 0; j < _level._iTOTAL_ROWS; j++) {
				if (!isMatchable(i, j)) {
					continue;
				}
				int _iType = _scrGame.getAllJewels()[i, j]._iType;
				if (sameType(i + 1, j, _iType) && sameType(i + 2, j, _iType)) {
					return true;
				}
				if (sameType(i, j + 1, _iType) && sameType(i, j + 2, _iType)) {
					return true;
				}
			}
		}
		return false;
	}

	private bool sameType(int _iX, int _iY, int _iType) {
		return isMatchable(_iX, _iY) && _scrGame.getAllJewels()[_iX, _iY]._iType == _iType;
	}

	private bool isMatchable(int _iX, int _iY) {
		if (!_scrGame.isPossiblePosX(_iX) || !_scrGame.isPossiblePosY(_iY) || !_scrGame.isPossibleGamePosition(_iX, _iY)) {
			return false;
		}
		Jewel _jewel = _scrGame.getAllJewels()[_iX, _iY];
		return _jewel != null && _jewel.isEnable() && !_jewel.IsBlocked();
	}

	private bool isAnyJewelIn(Jewel.JewelState _eJewelState) {
		for (int i = 0; i < _alJewels.Count; i++) {
			if ((_alJewels[i] as Jewel)._eActualState == _eJewelState) {
				return true;
			}
		}
		return false;
	}
}
