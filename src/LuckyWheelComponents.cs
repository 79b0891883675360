using System;
using UnityEngine;

/// <summary>
/// Objects of the lucky wheel (SceneLuckyWheel._components): the wheel and its spin button, the
/// mascot, and the window that shows the booster won.
/// </summary>
[Serializable]
public class LuckyWheelComponents
{
	[Header("Wheel")]
	public GameObject _goWheel;
	public GameObject _goBtnSpin;
	public GameObject _goKura;
	public GameObject _goParticles;

	[Header("Texts")]
	public GameObject _goTxtTitle;		// 30
	public GameObject _goTxtButton;		// 31, on the spin button
	public GameObject _goTxtNote;		// 48 on the first wheel, else 32

	[Header("Win window")]
	public GameObject _goWinWindow;
	public GameObject _goBooster;
	public GameObject _goTxtBooster;	// 33 / 35 / 37
	public GameObject _goTxtBoosterDesc;	// 34 / 36 / 38
}
