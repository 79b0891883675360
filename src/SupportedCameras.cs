/*
 * Serializable pair of portrait and landscape main-camera objects, grouped under one inspector
 * header.
 */
using System;
using UnityEngine;

[Serializable]
public class SupportedCameras {
	[Header("All supported cameras")]
	public GameObject _goMainCameraPortrait;
	public GameObject _goMainCameraLandscape;		
}
