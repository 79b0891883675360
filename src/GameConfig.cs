using UnityEngine;

/// <summary>
/// Board constants and sprite names shared by the level, jewel and explosion scripts; the values
/// below are the ones the manager object holds.
/// </summary>
public class GameConfig : MonoBehaviour {

	public int		_iStartValue	= 0;	// first index of every grid loop, left mouse button
	public int		_iDefIntVal		= 1;	// one step: a neighbour, a finished move (fraction 1)
	public int		_iDefNegIntVal	= -1;	// z of the static tile layers, behind the jewels
	public int		_iMultiplicator	= 2;	// halves sizes when the board is centred

	public float	_fTileWidth		= 1f;	// tile pitch; the world scale fits the board to the screen
	public float	_fTileHeight	= 1f;
	public float	_fIndexZ		= 0f;	// z of jewel positions

	public Vector3	_v3Scale		= Vector3.one;	// y of board positions
	public Vector3	_v3ScaleInv		= Vector3.zero;	// scale that hides unused batched sprites

	public float	_fSpeed			= 10f;	// jewel speed, tiles per second
	public float	_fHintDelay		= 5f;	// idle seconds before a hint
	public bool		_bWaitForExplosion = true;	// falls and refills wait for explosions

	// Sprite names: a prefix gets the colour (0..colours) appended, e.g. "jewel3".
	public string	_sGameObjectName			= "jewel";
	public string	_sGameObjectVerticalBomb	= "bombVertical";
	public string	_sGameObjectHorizontalBomb	= "bombHorizontal";
	public string	_sGameObjectClassicBomb		= "bombClassic";
	public string	_sGameObjectEscape			= "fairy";
	public string	_sGameObjectSpectrumcBomb	= "bombSpectrum";	// full name
	public string	_sGameObjectDownfall		= "croissant";		// full name

	public string	_sStaticGameObjName			= "IMG_policko";	// board tile, under "IMG_policko2"
	public string	_sWorldBlockName			= "block";			// block sprite "block/<n>"
	public string	_sSeparator					= "/";
}
