using System;
using UnityEngine;

/// <summary>
/// Objects of the level preview (SceneLevel._components).
/// </summary>
[Serializable]
public class SceneLevelComponents
{
	public GameObject _goBtnBack;
	public GameObject _goBtnPlay;
	public GameObject _goFntTitle;
	public GameObject _goUnvWindow;
}
