/*
 * Holds every UI string in a table indexed by language row and text id, and returns entries for
 * the language chosen from the device's system language. loadConfig stores a TextConfigData asset,
 * picks the language and copies each of the asset's arrays into the table. init repeats the last
 * two steps, so the asset must already be stored, since initVar reads it. An entry may carry a
 * suffix after '~': getString returns the part before it, getFullString returns the whole entry,
 * and getTextHeight parses the part after it as a number. IsRussian lets AppController swap fonts.
 */
using System;
using System.Globalization;
using UnityEngine;

public class TextConfig : MonoBehaviour {

	//supported languages
	public const int _LANG_SK			= 0;
	public const int _LANG_EN			= 1;
	public const int _LANG_DE			= 2;
	public const int _LANG_FR			= 3;
	public const int _LANG_PT			= 4;
	public const int _LANG_ES			= 5;
	public const int _LANG_IT			= 6;
	public const int _LANG_RU			= 7;
	private const int _LANG_TOTAL		= 8;
	
	/// <summary>
	/// Selected table row, set by initDeviceLanguage. Each asset array must order its translations
	/// by the _LANG_ constants, so element 3 of each array is French.
	/// </summary>
	private int 	_iDeviceLanguage	= 0;
	
	//readable text variables
	public const int _TEXT_RESTART					= 1;
	/// <summary>
	/// Text ids double as column indexes and start at 1, so initVar leaves column 0 unset.
	/// </summary>
	public const int _TEXT_INSTRUCTIONS				= 2;
	public const int _TEXT_BACKTOMENU				= 3;
	public const int _TEXT_REALLY_QUIT				= 4;
	public const int _TEXT_LEVEL					= 5;
	public const int _TEXT_COMPLETED				= 6;
	public const int _TEXT_SCORE					= 7;
	public const int _TEXT_TIMES_UP					= 8;
	public const int _TEXT_NO_MORE_MOVES			= 9;
	public const int _TEXT_GAME_OVER				= 10;
	public const int _TEXT_NEW_RECORD				= 11;
	public const int _TEXT_WIN						= 12;
	public const int _TEXT_LOSE						= 13;
	public const int _TEXT_TRY_AGAIN				= 14;
	public const int _TEXT_BEST_SCORE				= 15;
	public const int _TEXT_GET						= 16;
	public const int _TEXT_BREAK					= 17;
	public const int _TEXT_BRING					= 18;
	public const int _TEXT_ESCAPE					= 19;
	public const int _TEXT_DOWNFALL					= 20;
	public const int _TEXT_GOLAS					= 21;
	public const int _TEXT_POINTS					= 22;
	public const int _TEXT_CATCH					= 23;
	public const int _TEXT_RULES_MOVE				= 24;
	public const int _TEXT_RULES_TIME				= 25;
	public const int _TEXT_RULES_BLOCK				= 26;
	public const int _TEXT_RULES_DOWNFALL			= 27;
	public const int _TEXT_RULES_ESCAPE				= 28;
	public const int _TEXT_RULES					= 29;
	public const int _TEXT_LUCKY_WHEEL				= 30;
	public const int _TEXT_SPIN						= 31;
	public const int _TEXT_NOTIFICATION				= 32;
	public const int _TEXT_EXTRA_MOVE				= 33;
	public const int _TEXT_EXTRA_MOVE_DESC			= 34;
	public const int _TEXT_DESTROY					= 35;
	public const int _TEXT_DESTROY_DESC				= 36;
	public const int _TEXT_BUG_INVASION				= 37;
	public const int _TEXT_BUG_INVASION_DESC		= 38;
	public const int _TEXT_EXCELLENT				= 39;
	public const int _TEXT_WELL_DONE				= 40;
	public const int _TEXT_CONGRATULATIONS			= 41;
	public const int _TEXT_NICELY_DONE				= 42;
	public const int _TEXT_EXCEPTIONAL				= 43;
	public const int _TEXT_STUNNING					= 44;
	public const int _TEXT_MAGIC_MOMENT				= 45;
    public const int _TEXT_REWARD					= 46;
	public const int _TEXT_SELECT_LEVEL				= 47;
	public const int _TEXT_FIRST_SPIN				= 48;
	public const int _TEXT_MOVES					= 49;
	public const int _TEXT_PAUSE					= 50;
	public const int _TEXT_AIM						= 51;
	public const int _TEXT_AIM_DESC					= 52;
	public const int _TEXT_CONTROLS					= 53;
	public const int _TEXT_CONTROLS_DESC			= 54;
    /// <summary>
    /// Column count of the table; initVar also writes it into the asset's _iTotalTexts.
    /// </summary>
    public const int _TEXT_TOTAL					= 55;

	private bool 		_bInited	= false;

	/// <summary>
	/// Table of [language row, text id], filled by initVar.
	/// </summary>
	private string[,]	_sAllTexts;
	private TextConfigData _configTexts;

	/// <summary>
	/// Needs _configTexts already set by loadConfig; otherwise initVar has no asset to read.
	/// </summary>
	public void init() {
		_bInited = true;
		initDeviceLanguage();
		initVar();
	}

	//primary language settings
	private void initDeviceLanguage() {
		// The name of Unity's SystemLanguage enum value picks the row. Slovak maps to English and
		// Dutch to German, so no case selects _LANG_SK, and any unlisted language falls back to
		// English.
		switch(Application.systemLanguage.ToString()) {
		case "Slovak":
			_iDeviceLanguage=_LANG_EN;
			break;
		case "English":
			_iDeviceLanguage=_LANG_EN;
			break;
		case "Dutch":
			_iDeviceLanguage=_LANG_DE;
			break;
		case "French":
			_iDeviceLanguage=_LANG_FR;
			break;
		case "German":
			_iDeviceLanguage=_LANG_DE;
			break;		
		case "Italian":
			_iDeviceLanguage=_LANG_IT;
			break;
		case "Portuguese":
			_iDeviceLanguage=_LANG_PT;
			break;		
		case "Spanish":
			_iDeviceLanguage=_LANG_ES;
			break;	
		case "Russian":
			_iDeviceLanguage=_LANG_RU;
			break;
		default:
			_iDeviceLanguage=_LANG_EN;
			break;
		}
	}

	/// <summary>
	/// Allocates rows from the asset's language count and columns from _TEXT_TOTAL, then copies one
	/// entry for each text id in each language.
	/// </summary>
	private void initVar() {
		//set total max texts
		_configTexts._iTotalTexts = _TEXT_TOTAL;
		//dynamically get total language and total text
		_sAllTexts = new string[_configTexts._iTotalSupportLanguages,_configTexts._iTotalTexts];

		// Every asset array is read at index a, so each one needs at least _iTotalSupportLanguages
		// entries or this loop throws IndexOutOfRangeException.
		for(int a=0; a<_configTexts._iTotalSupportLanguages; a++) {

			_sAllTexts[a,_TEXT_RESTART] 			= _configTexts._sRestart[a];
			_sAllTexts[a,_TEXT_INSTRUCTIONS] 		= _configTexts._sInstructions[a];
			_sAllTexts[a,_TEXT_BACKTOMENU] 			= _configTexts._sBackToMenu[a];
			_sAllTexts[a,_TEXT_REALLY_QUIT] 		= _configTexts._sReallyQuit[a];
			_sAllTexts[a,_TEXT_LEVEL] 				= _configTexts._sLevel[a];
			_sAllTexts[a,_TEXT_COMPLETED] 			= _configTexts._sCompleted[a];
			_sAllTexts[a,_TEXT_SCORE] 				= _configTexts._sScore[a];
			_sAllTexts[a,_TEXT_TIMES_UP] 			= _configTexts._sTimesup[a];
			_sAllTexts[a,_TEXT_NO_MORE_MOVES] 		= _configTexts._sNoMoreMoves[a];
			_sAllTexts[a,_TEXT_GAME_OVER] 			= _configTexts._sGameOver[a];
			_sAllTexts[a,_TEXT_NEW_RECORD] 			= _configTexts._sNewRecord[a];
			_sAllTexts[a,_TEXT_WIN] 				= _configTexts._sWin[a];
			_sAllTexts[a,_TEXT_LOSE] 				= _configTexts._sLose[a];
			_sAllTexts[a,_TEXT_TRY_AGAIN] 			= _configTexts._sTryAgain[a];
			_sAllTexts[a,_TEXT_BEST_SCORE] 			= _configTexts._sBestScore[a];
			_sAllTexts[a,_TEXT_GET] 				= _configTexts._sGet[a];
			_sAllTexts[a,_TEXT_POINTS] 			 	= _configTexts._sPoints[a];			
			_sAllTexts[a,_TEXT_BREAK] 				= _configTexts._sBreak[a];
			_sAllTexts[a,_TEXT_BRING] 				= _configTexts._sBring[a];
			_sAllTexts[a,_TEXT_CATCH] 				= _configTexts._sCatch[a];
			_sAllTexts[a,_TEXT_ESCAPE] 				= _configTexts._sEscape[a];
			_sAllTexts[a,_TEXT_DOWNFALL] 			= _configTexts._sDownfall[a];
			_sAllTexts[a,_TEXT_GOLAS] 			= _configTexts._sGoals[a];
			_sAllTexts[a,_TEXT_RULES] 				= _configTexts._sRules[a];
			_sAllTexts[a,_TEXT_RULES_MOVE] 			= _configTexts._sRulesMoves[a];
			_sAllTexts[a,_TEXT_RULES_TIME] 			= _configTexts._sRulesTime[a];
			_sAllTexts[a,_TEXT_RULES_BLOCK] 		= _configTexts._sRulesBlock[a];
			_sAllTexts[a,_TEXT_RULES_DOWNFALL] 		= _configTexts._sRulesDownfall[a];
			_sAllTexts[a,_TEXT_RULES_ESCAPE] 		= _configTexts._sRulesEscape[a];

			_sAllTexts[a,_TEXT_LUCKY_WHEEL]         = _configTexts._sLuckyWheel[a];
			_sAllTexts[a,_TEXT_SPIN]                = _configTexts._sSpin[a];
			_sAllTexts[a,_TEXT_NOTIFICATION]        = _configTexts._sNotification[a];
			_sAllTexts[a,_TEXT_EXTRA_MOVE]          = _configTexts._sExtraMove[a];
			_sAllTexts[a,_TEXT_EXTRA_MOVE_DESC]     = _configTexts._sExtraMoveDesc[a];
			_sAllTexts[a,_TEXT_DESTROY]             = _configTexts._sDestroy[a];
			_sAllTexts[a,_TEXT_DESTROY_DESC]        = _configTexts._sDestroyDesc[a];
			_sAllTexts[a,_TEXT_BUG_INVASION]        = _configTexts._sBugInvasion[a];
			_sAllTexts[a,_TEXT_BUG_INVASION_DESC]   = _configTexts._sBugInvasionDesc[a];			
			
			_sAllTexts[a,_TEXT_EXCELLENT]           = _configTexts._sExcellent[a];
			_sAllTexts[a,_TEXT_WELL_DONE]           = _configTexts._sWellDone[a];
			_sAllTexts[a,_TEXT_CONGRATULATIONS]     = _configTexts._sCongratulations[a];
			_sAllTexts[a,_TEXT_NICELY_DONE]         = _configTexts._sNicelyDone[a];
			_sAllTexts[a,_TEXT_EXCEPTIONAL]         = _configTexts._sExceptional[a];
			_sAllTexts[a,_TEXT_STUNNING]            = _configTexts._sStunning[a];
			_sAllTexts[a,_TEXT_MAGIC_MOMENT]        = _configTexts._sMagicMoment[a];
            _sAllTexts[a,_TEXT_REWARD]              = _configTexts._sReward[a];
			_sAllTexts[a,_TEXT_SELECT_LEVEL]		= _configTexts._sSelectLevel[a];
		    _sAllTexts[a,_TEXT_FIRST_SPIN]		    = _configTexts._sFirstSpin[a];
			_sAllTexts[a,_TEXT_MOVES]		        = _configTexts._sMoves[a];
			_sAllTexts[a,_TEXT_PAUSE]		        = _configTexts._sPause[a];
			_sAllTexts[a,_TEXT_AIM]		            = _configTexts._sAim[a];			
			_sAllTexts[a,_TEXT_AIM_DESC] 		    = _configTexts._sAimDesc[a];
			_sAllTexts[a,_TEXT_CONTROLS]		    = _configTexts._sControls[a];			
			_sAllTexts[a,_TEXT_CONTROLS_DESC]		= _configTexts._sControlsDesc[a];
		}
	}
	
	/// <summary>
	/// Entry point that supplies the asset. It also runs language detection and builds the table,
	/// so a later init call rebuilds the same table.
	/// </summary>
	[SerializeField]
	public void loadConfig(TextConfigData _dataTexts){
		_configTexts = _dataTexts;
		
		initDeviceLanguage();
		initVar();
	}
	
	public string getString(int _iTxtIdx) {
		// Marker returned for any rejected lookup; getTextHeight tests for it.
		string _sReturn = "NaN";

		// Only indexes above _LANG_TOTAL are rejected here, and the table has _LANG_TOTAL rows, so
		// this check alone does not keep the row in range.
		if(_LANG_TOTAL < _iDeviceLanguage) {
			return _sReturn;
		}

		if(_TEXT_TOTAL < _iTxtIdx) {
			return _sReturn;
		}

		// An empty entry is treated like a bad index and also yields NaN.
		if(_sAllTexts[_iDeviceLanguage,_iTxtIdx].Equals(string.Empty)) {
			return _sReturn;
		}

		_sReturn = _sAllTexts[_iDeviceLanguage,_iTxtIdx];
		// Strips the '~' suffix, so 'Level~1.5' returns 'Level'; an entry without '~' comes back
		// whole.
		string[] _strGetFullText = _sReturn.Split('~');
		return _strGetFullText[0];
	}

	/// <summary>
	/// Same checks as getString but keeps any '~' suffix, which getTextHeight needs.
	/// </summary>
	public string getFullString(int _iTxtIdx) {
		string _sReturn = "NaN";
		
		if(_LANG_TOTAL < _iDeviceLanguage) {
			return _sReturn;
		}
		
		if(_TEXT_TOTAL < _iTxtIdx) {
			return _sReturn;
		}
		
		if(_sAllTexts[_iDeviceLanguage,_iTxtIdx].Equals(string.Empty)) {
			return _sReturn;
		}
		
		_sReturn = _sAllTexts[_iDeviceLanguage,_iTxtIdx];
		return _sReturn;
	}

	public float getTextHeight(int _iTmpIdx) {
		float _fHeight = 0;
		string _getText = getFullString(_iTmpIdx);

		if(_getText =="NaN")
			return _fHeight;

		string[] _strGetFullText = _getText.Split('~');
		// An entry without '~' has no height, so the result is 0.
		if(_strGetFullText.Length <=1)
			return _fHeight;

		// Parses the part after the first '~' with the invariant culture, so '1.5' reads the same
		// on every device: 'Level~1.5' gives 1.5. An unparsable suffix gives 0, because TryParse
		// writes 0 on failure.
		float.TryParse(_strGetFullText[1].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out _fHeight);
		return _fHeight;
	}

	/// <summary>
	/// Read by AppController.SwapFontAsset to choose the fontsRU set.
	/// </summary>
	public bool IsRussian() {
		return _LANG_RU == _iDeviceLanguage;
	}
}
