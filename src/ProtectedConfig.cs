/*
 * MonoBehaviour that holds four integer values and eight strings as serialized fields, named for
 * settings, levels, earned stars and scores.
 */
using UnityEngine;
using System;


public class ProtectedConfig : MonoBehaviour {

	public int  	_iDisable;
	public int  	_iEnable; 
	
	public int  	_iLocked;
	public int  	_iUnlocked; 
	 
	public String  _sMusicSettings;
	public String  _sSoundsSettings;
	
	public String  _sLevel;
	public String  _sCustomLevel;
	
	public String  _sLevelEarnedStars;
	public String  _sLevelScore;
	
	public String  _sCustomLevelEarnedStars;
	public String  _sCustomLeveScore;

	[SerializeField]public void Load()
	{ 
	}

	
}
