using UnityEngine;

/// <summary>
/// A block under a board cell (blocks mode). A block of type n takes n hits; each hit shows the
/// next sprite, and the last one hides it and counts it with the game.
/// </summary>
public class Block : MonoBehaviour {

	// Sprite of the block; its name is the world block name, the separator and hits left - 1
	public GameObject	_goSprBlock;

	public int			_iX;
	public int			_iY;
	public int			_iType;

	private int			_iHits;
	private Game		_scrGame;
	private tk2dSprite	_sprBlock;

	public void createBlock(Game _game) {
		_scrGame	= _game;
		_sprBlock	= _goSprBlock.GetComponent<tk2dSprite>();
	}

	public void activeBlock(int _ix, int _iy, int _itype) {
		_iX		= _ix;
		_iY		= _iy;
		_iType	= _itype;
		_iHits	= _itype;

		_goSprBlock.SetActive(true);
		setSprite();
	}

	/// <summary>
	/// One hit. Returns true only when this hit breaks the block's last layer; a broken block takes
	/// no more hits and returns false.
	/// </summary>
	public bool destroyBlock() {
		if (_iHits <= 0) {
			return false;
		}

		_iHits--;

		if (_iHits > 0) {
			setSprite();
			return false;
		}

		_goSprBlock.SetActive(false);
		_scrGame.incAllBlockDestroy();
		return true;
	}

	private void setSprite() {
		GameConfig _conf = _scrGame.getGameProp();
		_sprBlock.SetSprite(_conf._sWorldBlockName + _conf._sSeparator + (_iHits - 1));
	}
}
