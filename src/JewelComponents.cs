/*
 * Groups references to a jewel's sprite, glow and overlay objects into one serializable set that
 * Unity saves and edits as a nested field.
 */
using UnityEngine;

[System.Serializable]
public class JewelComponents
{
	public GameObject _goSprJewel;
	public GameObject _goSprGlow;
	public GameObject _goSprGlow2;
	/// <summary>
	/// Each numbered or lettered variant is its own reference; nothing in this class links the
	/// variants or chooses between them.
	/// </summary>
	public GameObject _goRopeLevel1;
	public GameObject _goRopeLevel2;
	public GameObject _goRopeLevel3;
	public GameObject _goBoxLevel1;
	public GameObject _goBoxLevel2;
	public GameObject _goBoxLevel3;

	public GameObject _goDestroyBooster;

	public GameObject _goCage1a;
	public GameObject _goCage1b;
	public GameObject _goCage2;
	public GameObject _goCage3a;
	public GameObject _goCage3b;
	public GameObject _goCage3c;
	public GameObject _goCage3d;
	public GameObject _goBox1a;
	public GameObject _goBox1b;
	public GameObject _goBox2;
	public GameObject _goBox3;
}
