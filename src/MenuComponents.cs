/*
 * Holds references to the menu's scene objects, grouped under inspector headers so they can be
 * assigned in the editor through one serialized field. It has no behaviour of its own; every field
 * starts unset until the scene assigns it.
 */
using System;
using UnityEngine;

/// <summary>
/// Objects of the menu (SceneMenu._components; AppController also drives the lucky wheel button).
/// </summary>
[Serializable]
public class MenuComponents
{
	[Header("Buttons")]
	public GameObject _goBtnPlay;
	public GameObject _goBtnMusic;
	public GameObject _goBtnInstructions;
	public GameObject _goBtnAbout;
	public GameObject _goBtnQuit;
	public GameObject _goBtnQuitYes;
	public GameObject _goBtnQuitNo;

	[Header("Lucky wheel button")]
	public GameObject _goBtnLuckyWheel;
	public GameObject _goBtnLuckyWheelGlow;
	public GameObject _goBtnLuckyWheelLabel;
	public GameObject _goBtnLuckyWheelPS;

	[Header("Scene objects")]
	public GameObject _goLight;
	public GameObject _goLogo;
	public GameObject _goUnvLogo;

	[Header("Quit prompt")]
	public GameObject _goQuitWindow;
	public GameObject _goQuitMask;
	public GameObject _goQuitLabel;
}
