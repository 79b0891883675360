using System;
using UnityEngine;

/// <summary>
/// The scene objects ScenesController fetches its Scene scripts from.
/// </summary>
[Serializable]
public class ApplicationScenes
{
	public GameObject _goSceneMenu;
	public GameObject _goSceneSelectLevel;
	public GameObject _goSceneGame;
	public GameObject _goSceneGamePause;
	public GameObject _goSceneGameOver;
	public GameObject _goSceneInstruction;
	public GameObject _goSceneAbout;
	public GameObject _goSceneLevel;
	public GameObject _goSceneLuckyWheel;
}
