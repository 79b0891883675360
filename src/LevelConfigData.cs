/*
 * ScriptableObject that carries the same level settings as LevelConfig's public fields (flat
 * grids, board size, colours, scores, counters and mode flags) so they can be kept as an asset.
 */
using UnityEngine;


public class LevelConfigData : ScriptableObject  {

	public int[] _iGameWorld;
	public int[] _iGameJewels;
	public int[] _iGameJewelBonus;
	public int[] _iGameJewelExtra;
	
	public int _iTotalCols; 
	public int _iTotalRows; 
	 
	public int _iTotalColors;
	
	public int _iScoreMinimum;
	public int _iScoreMedium;
	public int _iScoreMaximum;
	
	public int _iMoves; 
	public int _iSeconds; 
	public int _iBlocksCount; 
	public int _iDownfallCount; 
	public int _iEscaperCount; 
	
	public bool _bModeMoves; 
	public bool _bModeTime;
	public bool _bModeBlocks;
	public bool _bModeEscape;  
	public bool _bModeDownfall; 
	
	public bool _bIsDefineJewels;
	public bool _bIsDefineDownfall; 
	 
	public bool _bGameWrap; 

}
