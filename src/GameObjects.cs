using UnityEngine;

/// <summary>
/// Serializable holder of Game's scene objects. The _goPref* fields are prefabs the board is
/// instantiated from; the others are containers the instances are parented to.
/// </summary>
[System.Serializable]
public class GameObjects
{
	public GameObject _goGameBoard;
	public GameObject _goGameStaticContainer;
	public GameObject _goGameObjContainer;
	public GameObject _goGameObjExplosionContainer;
	public GameObject _goTileObjContainer;
	public GameObject _goUniversalContainer;
	public GameObject _goFireballContainer;
	public GameObject _goMessageContainer;
	public GameObject _goReshuffleContainer;

	public GameObject _goPrefGameObj;
	public GameObject _goPrefGameExplosion;
	public GameObject _goPrefTileObj;
	public GameObject _goPrefEscapeGenerator;
	public GameObject _goPrefDownfallArrow;
	public GameObject _goPrefSwapEffect;
	public GameObject _goPrefRandomScarab;
}
