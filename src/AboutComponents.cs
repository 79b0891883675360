using System;
using UnityEngine;

/// <summary>
/// Objects of the about screen (SceneAbout._components).
/// </summary>
[Serializable]
public class AboutComponents
{
	public GameObject _goBtnBack;
	public GameObject _goUnvLogo;
}
