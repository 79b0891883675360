using System;
using UnityEngine;

/// <summary>
/// Objects of the instructions screen (SceneInstruction._components): back button, the animated
/// centre block and the heading / description labels.
/// </summary>
[Serializable]
public class InstructionComponents
{
	public GameObject _goBtnBack;
	public GameObject _goUnvCenter;

	[Header("Texts")]
	public GameObject _goFntTitle;
	public GameObject _goFntAim;
	public GameObject _goFntAimDesc;
	public GameObject _goFntControls;
	public GameObject _goFntControlsDesc;
	public GameObject _goFntDestroy;
	public GameObject _goFntDestroyDesc;
	public GameObject _goFntMove;
	public GameObject _goFntMoveDesc;
	public GameObject _goFntRandom;
	public GameObject _goFntRandomDesc;
}
