/*
 * Asset holding the translations as one string array per text, each indexed by language in the
 * order of TextConfig's _LANG_ constants. TextConfig.loadConfig receives it, and initVar copies
 * every array into its lookup table.
 */
using UnityEngine;

public class TextConfigData : ScriptableObject {

	/// <summary>
	/// Number of languages: the rows TextConfig allocates and the entries it reads from every array
	/// below.
	/// </summary>
	public int _iTotalSupportLanguages;
	/// <summary>
	/// Overwritten by TextConfig.initVar with _TEXT_TOTAL, so the stored value is not used for
	/// sizing there.
	/// </summary>
	public int _iTotalTexts;

	public string _SK, _EN, _DE, _FR, _PT, _ES, _IT, _RU;

	public string[] _sRestart;
	public string[] _sInstructions, _sAim;
	/// <summary>
	/// TextArea shows multi-line inspector boxes, 3 to 10 lines high, for the longer descriptions.
	/// </summary>
	[TextArea(3,10)]public string[] _sAimDesc;
	public string[] _sControls;
	[TextArea(3,10)]public string[] _sControlsDesc;	
	public string[] _sReallyQuit;
	public string[] _sLevel;
	public string[] _sCompleted;
	public string[] _sScore;
	public string[] _sTimesup;
	public string[] _sNoMoreMoves;
	public string[] _sGameOver;
	public string[] _sNewRecord;
	public string[] _sWin;
	public string[] _sLose;
	public string[] _sTryAgain;
	public string[] _sBestScore;

	public string[] _sGet;
	public string[] _sBreak;
	public string[] _sBring;
	public string[] _sEscape;
	public string[] _sDownfall;
	public string[] _sGoals;
	public string[] _sPoints;
	
	public string[] _sCatch;

	//rules
	public string[] _sRules;
	public string[] _sRulesMoves;
	public string[] _sRulesTime;
	public string[] _sRulesBlock;
	public string[] _sRulesDownfall;
	public string[] _sRulesEscape;

	//Lucky Wheel
	public string[]				_sLuckyWheel;
	public string[]				_sSpin;
	[TextArea(3,10)]public string[]	_sNotification;

	public string[]				_sExtraMove;
	[TextArea(3,10)]public string[]	_sExtraMoveDesc;

	public string[]				_sDestroy;
	[TextArea(3,10)]public string[]	_sDestroyDesc;	

	public string[]				_sBugInvasion;
	[TextArea(3,10)]public string[]	_sBugInvasionDesc;	
	
	//Praises
	public string[] _sExcellent;
	public string[] _sWellDone;
	public string[] _sCongratulations;
	public string[] _sNicelyDone;
	public string[] _sExceptional;
	public string[] _sStunning;
	public string[] _sMagicMoment;
    public string[] _sReward;
	public string[] _sSelectLevel;
	[TextArea(3,10)]public string[] _sFirstSpin;

	//Brief moves
	public string[] _sMoves;

	//Brief Pause
	public string[] _sPause;

	//Back to Menu
	public string[] _sBackToMenu;

}
