using UnityEngine;

/// <summary>
/// Draws the level preview on the level scene: the piece layer and the block layer of a loaded
/// level, scaled down to the preview size.
/// </summary>
public class QuickViewController : MonoBehaviour {

	public tk2dSpriteCollectionData	_tk2dSpriteCollection;	// the board sprites

	private GameObject	_goBoard;		// takes the preview scale
	private GameObject	_goJewelLayer;
	private GameObject	_goBlocksLayer;

	/// <summary>
	/// Makes the preview objects once, under the scene, so they show and hide with it.
	/// </summary>
	public void Init(SceneLevel _scene) {
		_goBoard = new GameObject();
		_goBoard.name = "QuickView";
		_goBoard.transform.parent = _scene.transform;

		_goJewelLayer	= createLayer("1.Jewels");
		_goBlocksLayer	= createLayer("2.Blocks");
	}

	private GameObject createLayer(string _sName) {
		GameObject _go = new GameObject();
		_go.name = _sName;
		_go.transform.parent = _goBoard.transform;
		_go.AddComponent<tk2dStaticSpriteBatcher>();
		return _go;
	}

	/// <summary>
	/// Rebuilds both layers for the level; the positions are laid out at the preview size before
	/// the layers read them.
	/// </summary>
	public void Show(LevelConfig _scrLevel) {
		_scrLevel.InitAllPositionsForQuickView(_scrLevel._iTOTAL_COLS, _scrLevel._iTOTAL_ROWS, _scrLevel.GetComponent<ConfigManager>()._confGame);

		_scrLevel.createFilledLayer(_goJewelLayer, _tk2dSpriteCollection);
		_scrLevel.createLevelBlocksLayer(_goBlocksLayer, _tk2dSpriteCollection);

		_goBoard.transform.localScale = _scrLevel.getScaledVector();
	}
}
