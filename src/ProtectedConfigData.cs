/*
 * ScriptableObject with the same fields as ProtectedConfig, so those values can be stored as an
 * asset.
 */
using UnityEngine;
using System;

public class ProtectedConfigData : ScriptableObject
{
	
	public int  _iDisable;
	public int  _iEnable; 
	
	public int  _iLocked;
	public int  _iUnlocked; 
	 
	public String  _sMusicSettings;
	public String  _sSoundsSettings;
	
	public String  _sLevel;
	public String  _sCustomLevel;
	
	public String  _sLevelEarnedStars;
	public String  _sLevelScore;
	
	public String  _sCustomLevelEarnedStars;
	public String  _sCustomLeveScore; 
}
