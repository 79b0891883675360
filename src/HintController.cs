using UnityEngine;
using System.Collections;

/// <summary>
/// Finds a possible move on the settled board for the auto hint, and tells the reshuffle whether a
/// board has one. A move is a swap of two neighbours that makes a line of three, a spectrum bomb
/// next to a jewel it can be swapped with, or two bombs that combine.
/// </summary>
public class HintController : MonoBehaviour {

	private Game _scrGame;

	public void Init(Game _game) {
		_scrGame = _game;
	}

	/// <summary>
	/// The jewels of the first move found, scanning columns from the left and rows from the bottom:
	/// the jewel to move and the ones it lines up with, or the two bombs. Empty when the board has
	/// no move.
	/// </summary>
	public ArrayList getHintConmbination() {
		ArrayList _alHint = new ArrayList();
		LevelConfig _level = _scrGame.getLevelProp();

		// Lines of three first, right and up neighbours only, so each pair is tried once
		for (int i = 0; i < _level._iTOTAL_COLS; i++) {
			for (int j = 0; j < _level._iTOTAL_ROWS; j++) {
				if (testSwap(_alHint, i, j, i + 1, j) || testSwap(_alHint, i, j, i, j + 1)) {
					return _alHint;
				}
			}
		}

		// Then spectrum bombs and bomb pairs, which fire whatever their colours
		for (int i = 0; i < _level._iTOTAL_COLS; i++) {
			for (int j = 0; j < _level._iTOTAL_ROWS; j++) {
				if (testBombs(_alHint, i, j, i + 1, j) || testBombs(_alHint, i, j, i, j + 1)) {
					return _alHint;
				}
			}
		}

		return _alHint;
	}

	/// <summary>
	/// Swapping (x,y) with (x2,y2): true when either jewel then ends in a line of three or more; the
	/// moving jewel and its line go into the list.
	/// </summary>
	private bool testSwap(ArrayList _alHint, int _iX, int _iY, int _iX2, int _iY2) {
		if (!isSwappable(_iX, _iY) || !isSwappable(_iX2, _iY2)) {
			return false;
		}
		Jewel[,] _jewels = _scrGame.getAllJewels();

		if (testLine(_alHint, _jewels[_iX, _iY], _iX2, _iY2, _iX, _iY)) {
			return true;
		}
		return testLine(_alHint, _jewels[_iX2, _iY2], _iX, _iY, _iX2, _iY2);
	}

	/// <summary>
	/// Puts _jMoving at (x,y), coming from (fromX,fromY), and counts its colour on each axis. Two
	/// matching neighbours on one axis make the line.
	/// </summary>
	private bool testLine(ArrayList _alHint, Jewel _jMoving, int _iX, int _iY, int _iFromX, int _iFromY) {
		ArrayList _alHor = new ArrayList();
		ArrayList _alVer = new ArrayList();

		countSide(_alHor, _jMoving._iType, _iX, _iY, -1, 0, _iFromX, _iFromY);
		countSide(_alHor, _jMoving._iType, _iX, _iY, 1, 0, _iFromX, _iFromY);
		countSide(_alVer, _jMoving._iType, _iX, _iY, 0, -1, _iFromX, _iFromY);
		countSide(_alVer, _jMoving._iType, _iX, _iY, 0, 1, _iFromX, _iFromY);

		if (_alHor.Count < 2 && _alVer.Count < 2) {
			return false;
		}

		_alHint.Add(_jMoving);
		if (_alHor.Count >= 2) {
			_alHint.AddRange(_alHor);
		}
		if (_alVer.Count >= 2) {
			_alHint.AddRange(_alVer);
		}
		return true;
	}

	/// <summary>
	/// Walks from (x,y) in one direction while the jewels share the colour; the cell the moving
	/// jewel leaves is empty for the walk.
	/// </summary>
	private void countSide(ArrayList _alSide, int _iType, int _iX, int _iY, int _iStepX, int _iStepY, int _iFromX, int _iFromY) {
		Jewel[,] _jewels = _scrGame.getAllJewels();
		int _iNextX = _iX + _iStepX;
		int _iNextY = _iY + _iStepY;

		while (isMatchable(_iNextX, _iNextY) && !(_iNextX == _iFromX && _iNextY == _iFromY)
			&& _jewels[_iNextX, _iNextY]._iType == _iType) {
			_alSide.Add(_jewels[_iNextX, _iNextY]);
			_iNextX += _iStepX;
			_iNextY += _iStepY;
		}
	}

	/// <summary>
	/// A spectrum bomb swapped with anything but a downfall piece fires; two bombs fire when
	/// Game.prepareBonusCombination knows the pair (classic, vertical and horizontal bombs).
	/// </summary>
	private bool testBombs(ArrayList _alHint, int _iX, int _iY, int _iX2, int _iY2) {
		if (!isSwappable(_iX, _iY) || !isSwappable(_iX2, _iY2)) {
			return false;
		}
		Jewel _jFirst = _scrGame.getAllJewels()[_iX, _iY];
		Jewel _jSecond = _scrGame.getAllJewels()[_iX2, _iY2];
		int _iSpectrum = (int)Game.BonusModifier.spectrum_cross_bomb_bonus;
		int _iDownfall = (int)Game.BonusModifier.downfall_bonus;

		bool _bMove = false;
		if (_jFirst._iBonus == _iSpectrum && _jSecond._iBonus != _iDownfall) {
			_bMove = true;
		} else if (_jSecond._iBonus == _iSpectrum && _jFirst._iBonus != _iDownfall) {
			_bMove = true;
		} else if (isBomb(_jFirst._iBonus) && isBomb(_jSecond._iBonus)) {
			_bMove = true;
		}

		if (_bMove) {
			_alHint.Add(_jFirst);
			_alHint.Add(_jSecond);
		}
		return _bMove;
	}

	private bool isBomb(int _iBonus) {
		return _iBonus == (int)Game.BonusModifier.cross_bomb_bonus
			|| _iBonus == (int)Game.BonusModifier.horizontal_bomb_bonus
			|| _iBonus == (int)Game.BonusModifier.vertical_bomb_bonus;
	}

	/// <summary>
	/// A cell whose jewel can be swapped: on the board, enabled, no box, no rope, not blocked.
	/// </summary>
	private bool isSwappable(int _iX, int _iY) {
		if (!_scrGame.isPossibleHintGamePosition(_iX, _iY)) {
			return false;
		}
		Jewel _jewel = _scrGame.getAllJewels()[_iX, _iY];
		return _jewel != null && _jewel.isEnable();
	}

	/// <summary>
	/// A cell whose jewel counts in a line, as Game's match walks count it: roped jewels do, blocked
	/// ones do not.
	/// </summary>
	private bool isMatchable(int _iX, int _iY) {
		if (!_scrGame.isPossiblePosX(_iX) || !_scrGame.isPossiblePosY(_iY)) {
			return false;
		}
		if (!_scrGame.isPossibleGamePosition(_iX, _iY)) {
			return false;
		}
		Jewel _jewel = _scrGame.getAllJewels()[_iX, _iY];
		return _jewel != null && _jewel.isEnable() && !_jewel.IsBlocked();
	}
}
