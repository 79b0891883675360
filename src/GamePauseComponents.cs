using System;
using UnityEngine;

/// <summary>
/// Objects of the pause screen (SceneGamePause._components): its buttons, the dark mask over the
/// board and the confirmation window asked before a restart or leaving the level.
/// </summary>
[Serializable]
public class GamePauseComponents
{
	[Header("Buttons")]
	public GameObject _goBtnResume;
	public GameObject _goBtnRestart;
	public GameObject _goBtnSelectLevel;
	public GameObject _goBtnInstructions;

	[Header("Texts")]
	public GameObject _goTxtTitle;		// 50
	public GameObject _goTxtAgain;		// 1, on the restart button
	public GameObject _goTxtBack;		// 3, on the select level button
	public GameObject _goTxtRules;		// 2, on the instructions button

	[Header("Scene objects")]
	public GameObject _goUnvWindow;
	public GameObject _goMask;

	[Header("Confirmation")]
	public GameObject _goConfirmWindow;
	public GameObject _goTxtQuestion;	// 1 or 3, what is to be confirmed
	public GameObject _goBtnConfirmYes;
	public GameObject _goBtnConfirmNo;
}
