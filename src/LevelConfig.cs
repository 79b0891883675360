/*
 * Turns one level record into per-cell integer grids, then into tk2d static sprite batches and the
 * world positions each board cell is drawn at. loadLevelFromAssetData must run first: it copies
 * sizes, scores, counters and mode flags, fills the flat grids, stores the GameConfig and computes
 * _v3ScaledVector. initLevel or initWithOutBatching then allocates the position tables. initLevel
 * also allocates the sprite arrays of two tile batchers, which createLevel fills from the flat
 * grid and builds. createLevelBlocksLayer, createLevelEscapeLayer and createFilledLayer each bind
 * and build one more batcher. The designer and quick-view initialisers need no level data and lay
 * out positions for a size the caller passes in.
 */
using UnityEngine;
using System; 

public class LevelConfig : MonoBehaviour {
	
	/// <summary>
	/// Terrain code per cell, in the order the level data lists them, sized _iTOTAL_COLS *
	/// _iTOTAL_ROWS when a level loads.
	/// </summary>
	public int[] _iGameWorld;
	public int[] _iGameBlocks;
	
	/// <summary>
	/// Piece code per cell; createFilledLayer passes these on, but the colour it draws is chosen at
	/// random.
	/// </summary>
	public int[] _iGameJewels;
	/// <summary>
	/// Bonus code per cell after the remapping in loadLevelFromAssetData; codes with no mapping
	/// keep their raw value.
	/// </summary>
	public int[] _iGameJewelBonus;
	/// <summary>
	/// Extra code per cell; raw 200, 201 and 202 become ExtrasModifier values and others pass
	/// through.
	/// </summary>
	public int[] _iGameJewelExtra;
	
	/// <summary>
	/// Board size from the level data; in game mode every grid, sprite array and position formula
	/// depends on these two values.
	/// </summary>
	public int _iTOTAL_COLS;
	public int _iTOTAL_ROWS;
	 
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
	
	/**
	  * VECTORS
	 **/
	public Vector3 _v3ScalePortrait;
	public Vector3 _v3ScaleLandscape;
	
	public Vector3 _v3CenterPortrait;
	public Vector3 _v3CenterLandscape;
	
	
	/// <summary>
	/// Terrain codes indexed [column,row], filled by createLevel or createSimpleWorld from
	/// _iGameWorld, with the first row of the data landing on the highest row index.
	/// </summary>
	public int[,] _iLevelWorld;
	/// <summary>
	/// Holds the colour picked for the previous piece and carries over between calls, so
	/// createStaticJewelGameWorldObject can reroll until the next piece differs.
	/// </summary>
	private int _iLastJewelType; // optimalizace a nezobrazování gulí ve stejné řadě 

	/// <summary>
	/// Shared GameConfig, set by loadLevelFromAssetData or by the designer and quick-view
	/// initialisers. Every position, scale and sprite method reads it, so one of those must run
	/// first.
	/// </summary>
	private GameConfig _confGame;

	private GameObject _goGameWorldStatic;
	private GameObject _goGameWorldStatic2;
	private GameObject _goGameWorldStaticShadow;
	private GameObject _goGameWorldJewelStatic;
	
	private GameObject _goGameWorldBlocksStatic;
	
	
	
	public Vector3 _v3ActivateJewelPosition;
	/// <summary>
	/// Uniform x/y board scale, with z set to _confGame._iDefIntVal; written by whichever of the
	/// three create…ScaledVector methods ran last.
	/// </summary>
	public Vector3 _v3ScaledVector; 
	/// <summary>
	/// Per-cell positions at depth _fIndexZ, indexed [column,row]; the game-play initialisers pad
	/// each dimension by _iDefIntVal, while the designer and quick-view ones do not.
	/// </summary>
	public Vector3[,] _v3AllGameObjectPosition; 
	/// <summary>
	/// The same cells at depth _iDefNegIntVal; every static batched sprite takes its position from
	/// this table.
	/// </summary>
	public Vector3[,] _v3AllStaticObjectPosition; 
	
	/// <summary>
	/// Collection used to look up sprite ids by name; replaced by whichever of initLevel or the
	/// layer methods ran last.
	/// </summary>
	private tk2dSpriteCollectionData _tk2dSpriteCollection;
	private tk2dStaticSpriteBatcher _tk2dStaticBatcher;
	private tk2dStaticSpriteBatcher _tk2dStaticBatcher2;
	private tk2dStaticSpriteBatcher _tk2dStaticBatcherShadow;
	private tk2dStaticSpriteBatcher _tk2dStaticBlocksBatcher;
	private tk2dStaticSpriteBatcher _tk2dStaticJewelBatcher;

	
	/// <summary>
	/// Set true on entry to loadLevelFromAssetData and reset to false only when an argument is
	/// null.
	/// </summary>
	public bool _bLevelWasLoaded { get; set; }
	
	/// <summary>
	/// Copies one Level record into this component and reports whether it was taken. A null level
	/// or config returns false before any level field changes, so state from an earlier level stays
	/// in place.
	/// </summary>
	[SerializeField]public bool loadLevelFromAssetData( Level _scrLevelData,GameConfig _scrConfGame  ){ 
		
		_bLevelWasLoaded = true;
		
		
		if( _scrLevelData == null ){
			_bLevelWasLoaded = false;
			return false;
		}
		
		if( _scrConfGame == null ){
			_bLevelWasLoaded = false;
			return false;
		}
		
		// The config is stored before anything else because createScaledVector, called at the end,
		// reads _confGame._iDefIntVal.
		_confGame = _scrConfGame;
		
		_iTOTAL_COLS = _scrLevelData.maxCol; 
		_iTOTAL_ROWS = _scrLevelData.maxRow;
		
		_iTotalColors = _scrLevelData.color;
		
		_iScoreMinimum = _scrLevelData.minScore;
		_iScoreMedium = _scrLevelData.midScore;
		_iScoreMaximum = _scrLevelData.maxScore;
		
		
		// Blocks, fall and escape goals replace the level's own minimum score with 1000; the
		// medium and maximum scores are kept as given.
		if( _scrLevelData.blocksMode  || _scrLevelData.fallMode  || _scrLevelData.escapeMode  ){
			_iScoreMinimum = 1000;
		}
		 
		
		
		_iMoves = _scrLevelData.move; 
		_iSeconds = _scrLevelData.time;
		_iBlocksCount = _scrLevelData.blocksCount;
		_iDownfallCount = _scrLevelData.croissant;
		_iEscaperCount = _scrLevelData.escOrFallCount;
		
		_bModeMoves = _scrLevelData.moveMode;
		_bModeTime = _scrLevelData.timeMode;
		_bModeBlocks = _scrLevelData.blocksMode;
		_bModeEscape = _scrLevelData.escapeMode;
		_bModeDownfall = _scrLevelData.fallMode;
		
		
		_bIsDefineJewels = _scrLevelData.defineBalloons;
		_bIsDefineDownfall = _scrLevelData.defineFallObj;
		
		_bGameWrap = _scrLevelData.wrap;
		
		
		// Every grid gets one slot per cell. The copy loops below walk the source arrays' own
		// lengths, so a source must hold at most cols*rows entries; a shorter one leaves the tail
		// at 0.
		_iGameWorld		= new int[ _iTOTAL_COLS * _iTOTAL_ROWS ]; //připravit pole 
		
		_iGameBlocks	= new int[ _iTOTAL_COLS * _iTOTAL_ROWS ]; //připravit pole 
		
		_iGameJewels	= new int[ _iTOTAL_COLS * _iTOTAL_ROWS ];
		_iGameJewelBonus= new int[ _iTOTAL_COLS * _iTOTAL_ROWS ];
		_iGameJewelExtra= new int[ _iTOTAL_COLS * _iTOTAL_ROWS ];
		 
		
		// gameWorld
		// Terrain code per tile, checked in priority order: a block value of 2 or more wins
		// (stored as value-1, e.g. 3 becomes 2), then a vir marker of 100 gives 4, then a negative
		// world value gives 0, else -1 which isBlankTile treats as empty.
		for(int i = 0; i < _scrLevelData.world.Length; i++){
			
			// block tile
			if(_scrLevelData.block[ i ] >= 2 ){   
				
				 // block, vir and world are read at the same index, so block and vir must be at
				 // least as long as world.
				 _iGameWorld[ i ] = _scrLevelData.block[ i ] - 1;
			
			// space tile
			}else if( _scrLevelData.vir[ i ] == 100 ){   

				 _iGameWorld[ i ] = 4;
			
			
			// regular tile
			}else if( _scrLevelData.world[i] < 0 ){
				
				 _iGameWorld[ i ] = 0;
				
			}else{
				
				 _iGameWorld[ i ] = -1;
			}
			
		}
		
		
		
		// balloons
		for(int i = 0; i < _scrLevelData.balloons.Length;i++){ 
			
			_iGameJewels[ i ] = _scrLevelData.balloons[ i ];
			// The value 55555 is stored as -1; any other piece code is kept as it is.
			if( _iGameJewels[ i ] == 55555 ){
				_iGameJewels[ i ] = -1;
			}
		}
		
		for(int i = 0; i < _scrLevelData.balloonsBonus.Length; i++){  
			 
			// Raw bonus codes are rewritten in place to BonusModifier values, so a raw 20 becomes
			// horizontal_bomb_bonus. Codes not listed, such as 0, are left unchanged.
			_iGameJewelBonus[ i ] = _scrLevelData.balloonsBonus[ i ];
			
			if( _iGameJewelBonus[ i ] == 100 ){
			 	_iGameJewelBonus[ i ]  = (int)Game.BonusModifier.cage_bonus;
				
			}else if( _iGameJewelBonus[ i ] == 101 ){
				 _iGameJewelBonus[ i ]  = (int)Game.BonusModifier.cage_two_level_bonus;
				
			}else if( _iGameJewelBonus[ i ] == 102 ){
				 _iGameJewelBonus[ i ]  = (int)Game.BonusModifier.cage_three_level_bonus;
				
			}else if( _iGameJewelBonus[ i ] == 60 ){
				 _iGameJewelBonus[ i ]  = (int)Game.BonusModifier.downfall_bonus;
				
			}else if( _iGameJewelBonus[ i ] == 10 ){
				 _iGameJewelBonus[ i ]  = (int)Game.BonusModifier.cross_bomb_bonus;
				
			}else if( _iGameJewelBonus[ i ] == 20 ){
				 _iGameJewelBonus[ i ]  = (int)Game.BonusModifier.horizontal_bomb_bonus;
				
			}else if( _iGameJewelBonus[ i ] == 30 ){
				 _iGameJewelBonus[ i ]  = (int)Game.BonusModifier.vertical_bomb_bonus;
				
			}else if( _iGameJewelBonus[ i ] == 40 ){
				 _iGameJewelBonus[ i ]  = (int)Game.BonusModifier.spectrum_cross_bomb_bonus;
				
			}else if( _iGameJewelBonus[ i ] == 50 ){
				 _iGameJewelBonus[ i ]  = (int)Game.BonusModifier.fairy_bonus;
				
			}
		}
		
		for(int i = 0; i < _scrLevelData.balloonsExtra.Length;i++){ 
			 
			// Raw 200, 201 and 202 map to one, two and three extra cage levels; any other code is
			// left unchanged.
			_iGameJewelExtra[ i ] = _scrLevelData.balloonsExtra[ i ];
			
			if( _iGameJewelExtra[ i ] == 200){
				 _iGameJewelExtra[ i ]  = (int)Game.ExtrasModifier.one_extra_cage_level;
				 
			}else if( _iGameJewelExtra[ i ]  == 201){
				 _iGameJewelExtra[ i ]  = (int)Game.ExtrasModifier.two_extras_cage_level;
				
			}else if( _iGameJewelExtra[ i ]  == 202){
				 _iGameJewelExtra[ i ]  = (int)Game.ExtrasModifier.three_extras_cage_level;
				
			}
				
			
		} 
		 
		// Needs Camera.main to exist, because getWorldScale reads its aspect.
		createScaledVector();
		
		// Always true at this point, since both failure paths returned earlier.
		return _bLevelWasLoaded;
		
	}
	
	/// <summary>
	/// Only -1 counts as blank; 0 and every other code is a tile.
	/// </summary>
	private bool isBlankTile(int _type){ 
		
		if(  _type == -1 ){
			return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Prepares the two tile batchers for createLevel. It allocates _iLevelWorld and the position
	/// tables, gives each batcher an empty array of cols*rows sprites and fills all positions. It
	/// reads the sizes and config, so a successful loadLevelFromAssetData must come first.
	/// </summary>
	public void initLevel(
	                      
							GameObject _goGameStatic, 
	                      	GameObject _goGameStatic2,
							GameObject _goGameStaticShadow,
						  
							tk2dSpriteCollectionData _tk2dCollection 
	
						){
		
		_iLevelWorld = new int[ _iTOTAL_COLS,_iTOTAL_ROWS ];
		 
		_goGameWorldStatic		= _goGameStatic;
		_goGameWorldStatic2 	= _goGameStatic2;
		
		// The position tables are padded by _iDefIntVal in each dimension, but only cols by rows
		// cells are written.
		_v3AllGameObjectPosition = new Vector3[ _iTOTAL_COLS  + _confGame._iDefIntVal, _iTOTAL_ROWS  + _confGame._iDefIntVal ];
		_v3AllStaticObjectPosition = new Vector3[ _iTOTAL_COLS  + _confGame._iDefIntVal, _iTOTAL_ROWS  + _confGame._iDefIntVal ];
		 
		
		int totalFields = _iTOTAL_COLS * _iTOTAL_ROWS;
		
		
		// Each tile layer object must carry a tk2dStaticSpriteBatcher; otherwise GetComponent
		// returns null and the next lines fail.
		_tk2dStaticBatcher 	= 	_goGameWorldStatic.GetComponent< tk2dStaticSpriteBatcher >();
		_tk2dStaticBatcher2 = 	_goGameWorldStatic2.GetComponent< tk2dStaticSpriteBatcher >();
		
		
		// The arrays are replaced, not cleared, so each call starts from cols*rows empty slots
		// that createLevel must fill before the build.
		_tk2dStaticBatcher.batchedSprites 	= new tk2dBatchedSprite[ totalFields ];
		_tk2dStaticBatcher2.batchedSprites = new tk2dBatchedSprite[ totalFields ];
		
		_tk2dSpriteCollection 	= _tk2dCollection;
		
		initAllPositions();  
		
	}
	
	/// <summary>
	/// Sets up the grid and the positions without any sprite batching, filling _iLevelWorld
	/// directly from _iGameWorld; loadLevelFromAssetData must run first.
	/// </summary>
	public void initWithOutBatching(){ 
		 
		_v3AllGameObjectPosition = new Vector3[ _iTOTAL_COLS  + _confGame._iDefIntVal, _iTOTAL_ROWS  + _confGame._iDefIntVal ];
		_v3AllStaticObjectPosition = new Vector3[ _iTOTAL_COLS  + _confGame._iDefIntVal, _iTOTAL_ROWS  + _confGame._iDefIntVal ];
		
		_iLevelWorld = new int[ _iTOTAL_COLS,_iTOTAL_ROWS ];
		
		createSimpleWorld();
		initAllPositions();
		
	}

	/// <summary>
	/// Lays out a preview board of the given size without level data. _v3ScalePortrait is forced to
	/// one, so positions are unscaled and the size affects only _v3ScaledVector. Because the field
	/// stays at one, a later initAllPositions on this component is also unscaled.
	/// </summary>
	public void InitAllPositionsForQuickView( int _iCols, int _iRows,GameConfig _scrConfGame ){
		
		_confGame = _scrConfGame;
		
		_v3AllGameObjectPosition = new Vector3[ _iCols  , _iRows   ];
		_v3AllStaticObjectPosition = new Vector3[ _iCols  , _iRows   ];
		
		_v3ScalePortrait = Vector3.one;
		getQuickViewWorldScale(_iCols, _iRows);
		createQuickViewScaledVector( _iCols, _iRows );
		
		for( int i = _confGame._iStartValue; i < _iCols; i ++ ){
			 
			for( int j = _confGame._iStartValue; j < _iRows; j ++ ){  
				
				
				 
				// The editor position helpers take the count as a parameter, so _iTOTAL_COLS and
				// _iTOTAL_ROWS are not needed here.
				_v3AllGameObjectPosition[ i,j ]  		= Vector3.Scale(new Vector3(getEditorPositionX( i,_iCols) , getEditorPositionY( j,_iRows ), _confGame._fIndexZ), _v3ScalePortrait );
				_v3AllStaticObjectPosition[ i,j ] 		= Vector3.Scale(new Vector3(getEditorPositionX( i,_iCols ), getEditorPositionY( j,_iRows ), _confGame._iDefNegIntVal), _v3ScalePortrait );
				
				
			}
		}
		
		
	}
	
	/// <summary>
	/// Copies the flat grid into [column,row] form. The flat index k walks the rows from the top
	/// index down and the columns left to right within each row. With _iStartValue 0 and a board 3
	/// wide and 2 high, k 0..2 land on row 1 and k 3..5 on row 0.
	/// </summary>
	private void createSimpleWorld(){
		
		int k = _confGame._iStartValue;
		for( int j = _iTOTAL_ROWS - 1; j >= 0; j -- ){
			
			for( int i =  _confGame._iStartValue; i < _iTOTAL_COLS; i ++ ){ 
			
				_iLevelWorld[ i,j ] = _iGameWorld[ k ];
				k++;	
				
			}
		}
		
	}
	
	/// <summary>
	/// Fills both position tables for every cell of the loaded level from getPositionX and
	/// getPositionY, multiplied component-wise by _v3ScalePortrait; the two tables differ only in
	/// z.
	/// </summary>
	private void initAllPositions(){ 
		
		for( int i = _confGame._iStartValue; i < _iTOTAL_COLS; i ++ ){
			
			for( int j = _confGame._iStartValue; j < _iTOTAL_ROWS; j ++ ){ 
				
				_v3AllGameObjectPosition[ i,j ]  		= Vector3.Scale(new Vector3(getPositionX( i   ), getPositionY( j ), _confGame._fIndexZ), _v3ScalePortrait );
				_v3AllStaticObjectPosition[ i,j ] 		= Vector3.Scale(new Vector3(getPositionX( i  ), getPositionY( j ), _confGame._iDefNegIntVal), _v3ScalePortrait );
				
			}
		}
		
		
	}
	 
	/// <summary>
	/// Works like the quick-view layout but uses the editor scale rules, where the world size of 6,
	/// 5.6 or 5.3 depends on the camera aspect and the scale is capped at 1.
	/// </summary>
	public void InitAllPositionsForDesigner( int _iCols, int _iRows,GameConfig _scrConfGame ){
		
		_confGame = _scrConfGame;
		
		_v3AllGameObjectPosition = new Vector3[ _iCols , _iRows  ];
		_v3AllStaticObjectPosition = new Vector3[ _iCols , _iRows  ];
		 
		
		_v3ScalePortrait = Vector3.one;
		getEditorWorldScale(_iCols, _iRows);
		
		createEditorScaledVector( _iCols , _iRows );
		
		for( int i = _confGame._iStartValue; i < _iCols; i ++ ){
		 	
			for( int j = _confGame._iStartValue; j < _iRows; j ++ ){  
		
				_v3AllGameObjectPosition[ i,j ]  		= Vector3.Scale(new Vector3(getEditorPositionX( i,_iCols ), getEditorPositionY( j,_iRows ), _confGame._fIndexZ), _v3ScalePortrait );
				_v3AllStaticObjectPosition[ i,j ] 		= Vector3.Scale(new Vector3(getEditorPositionX( i,_iCols ), getEditorPositionY( j,_iRows ), _confGame._iDefNegIntVal), _v3ScalePortrait );
				
				
			}
		}
		
		
	}
	
	
	/// <summary>
	/// Binds the given layer's batcher as the block batcher, gives it an empty cols*rows sprite
	/// array and builds it. It shares _goGameWorldBlocksStatic and _tk2dStaticBlocksBatcher with
	/// createLevelEscapeLayer, so whichever of the two runs last owns those fields.
	/// </summary>
	public void createLevelBlocksLayer( GameObject _goBlockLayer,tk2dSpriteCollectionData _tk2dCollection ){ 
		
		_goGameWorldBlocksStatic = _goBlockLayer;
		int totalFields = _iTOTAL_COLS * _iTOTAL_ROWS;
		_tk2dStaticBlocksBatcher = _goBlockLayer.GetComponent< tk2dStaticSpriteBatcher >();
		_tk2dStaticBlocksBatcher.batchedSprites 	= new tk2dBatchedSprite[ totalFields ];
		_tk2dSpriteCollection 	= _tk2dCollection;
		
		
		int k = _confGame._iStartValue;
		
		for( int j = _iTOTAL_ROWS - 1; j >= 0; j -- ){
			
			for( int i =  _confGame._iStartValue; i < _iTOTAL_COLS; i ++ ){ 
				 
				k++;	
				
			}
		}
		
		buildStaticBlockBactch();
		
	}
	
	
	
	
	/// <summary>
	/// Runs the same steps as createLevelBlocksLayer on another object and overwrites the shared
	/// block-layer fields.
	/// </summary>
	public void createLevelEscapeLayer( GameObject _goEscapeLayer, tk2dSpriteCollectionData _tk2dCollection ){ 
		
		_goGameWorldBlocksStatic = _goEscapeLayer;
		int totalFields = _iTOTAL_COLS * _iTOTAL_ROWS;
		_tk2dStaticBlocksBatcher = _goEscapeLayer.GetComponent< tk2dStaticSpriteBatcher >();
		_tk2dStaticBlocksBatcher.batchedSprites 	= new tk2dBatchedSprite[ totalFields ];
		_tk2dSpriteCollection 	= _tk2dCollection;
		
		
		int k = _confGame._iStartValue;
		
		for( int j = _iTOTAL_ROWS - 1; j >= 0; j -- ){
			
			for( int i =  _confGame._iStartValue; i < _iTOTAL_COLS; i ++ ){ 
				 
				k++;	
				
			}
		}
		

		buildStaticBlockBactch();
		
	}
	public void createLevelDownfallLayer( GameObject _goEscapeLayer, tk2dSpriteCollectionData _tk2dCollection ){ 
		
	}
	/// <summary>
	/// Fills the piece batcher with one sprite per cell, in the same top-row-first order as
	/// createLevel, then builds it. Cells whose terrain code is -1 still receive a sprite.
	/// </summary>
	public void createFilledLayer( GameObject _goJewelLayer, tk2dSpriteCollectionData _tk2dCollection ){ 
		
		_goGameWorldJewelStatic = _goJewelLayer;
		int totalFields = _iTOTAL_COLS * _iTOTAL_ROWS;
		_tk2dStaticJewelBatcher = _goJewelLayer.GetComponent< tk2dStaticSpriteBatcher >();
		_tk2dStaticJewelBatcher.batchedSprites 	= new tk2dBatchedSprite[ totalFields ];
		_tk2dSpriteCollection 	= _tk2dCollection;
		
		int k = _confGame._iStartValue;
		 
		for( int j = _iTOTAL_ROWS - 1; j >= 0; j -- ){
			
			for( int i =  _confGame._iStartValue; i < _iTOTAL_COLS; i ++ ){ 
				
				// k indexes the flat grids and the sprite array, while (i,j) indexes the position
				// tables.
				createStaticJewelGameWorldObject(i,j,_iGameJewels[ k ],_iGameJewelBonus[ k ], k ); 
				
				k++;
				
			}
			
		}
		
		buildStaticJewelBactch();
	}
	
	/// <summary>
	/// Makes two passes over the same cells: the first fills _iLevelWorld and the first tile layer,
	/// the second fills the second tile layer. initLevel must run first to supply the sprite arrays
	/// and the positions.
	/// </summary>
	public void createLevel(  ){ 
		
		int k = _confGame._iStartValue;
		
		for( int j = _iTOTAL_ROWS - 1; j >= 0; j -- ){
			
			for( int i =  _confGame._iStartValue; i < _iTOTAL_COLS; i ++ ){ 
				
				// _iLevelWorld keeps the raw code, including -1 for holes.
				_iLevelWorld[ i,j ] = _iGameWorld[ k ];
				createStaticGameWorldObject(i,j, _iGameWorld[ k ], k);
				
				k++;
				
			}
			
		}
		
		// k is reset so the second pass visits the cells in the same order and writes the same
		// slots as the first.
		k = _confGame._iStartValue;
		
		for( int j = _iTOTAL_ROWS - 1; j >= 0; j -- ){
			
			for( int i =  _confGame._iStartValue; i < _iTOTAL_COLS; i ++ ){ 
				
				createStaticGameWorldObject2(i,j,_iGameWorld[ k ], k);

				k++;
				
			}
			
		}
		
		
		
		// Both layers are built only after both passes have filled every slot.
		buildStaticBactch();
	}

	
	
	/// <summary>
	/// Destroys the tile layer objects. Unity carries out Destroy at the end of the current frame,
	/// so the objects can still be used until then. The block and piece layer objects are not
	/// touched here.
	/// </summary>
	public void clearAllData(){
		
		
		Destroy( _goGameWorldStatic );
		Destroy( _goGameWorldStatic2 );
		
		Destroy( _goGameWorldStaticShadow );
	}
	
	
	/// <summary>
	/// Creates the first-layer sprite for cell (_iX,_iY) and stores it at flat index _iPosition,
	/// named "x_y" and using the single sprite name in _sStaticGameObjName. Hole cells still get a
	/// sprite, so no slot is left empty.
	/// </summary>
	private void createStaticGameWorldObject( int _iX, int _iY, int _iType, int _iPosition ){ 
		
		
		tk2dBatchedSprite batchedSprite = new tk2dBatchedSprite(); 
		
		batchedSprite.spriteCollection = _tk2dSpriteCollection;
		
		batchedSprite.spriteId = _tk2dSpriteCollection.GetSpriteIdByName( _confGame._sStaticGameObjName  );
		
		
		batchedSprite.name = String.Empty + _iX + "_" + _iY; 
		
		batchedSprite.relativeMatrix.SetTRS(
			_v3AllStaticObjectPosition[ _iX,_iY],
		    Quaternion.identity,
		    Vector3.one 
		);
		
		// Hole cells (-1) get _v3ScaleInv as both their local and their base scale; all other
		// cells keep the default scale.
		if( _iType == -1
		
		){
			batchedSprite.localScale = _confGame._v3ScaleInv;
			batchedSprite.baseScale = _confGame._v3ScaleInv;
		}else{
			
		}
		
		_tk2dStaticBatcher.batchedSprites[ _iPosition ] = batchedSprite;
		
		_tk2dStaticBatcher.batchedSprites[ _iPosition ].position = _v3AllStaticObjectPosition[ _iX,_iY];
	}
	/// <summary>
	/// Builds the second-layer sprite with the fixed sprite "IMG_policko2", drawn at 1.25 times its
	/// size and shifted +0.5 in z from the first layer at the same cell. Holes get the same
	/// _v3ScaleInv treatment.
	/// </summary>
	private void createStaticGameWorldObject2( int _iX, int _iY, int _iType, int _iPosition ){ 
		
		
		tk2dBatchedSprite batchedSprite = new tk2dBatchedSprite(); 
		
		batchedSprite.spriteCollection = _tk2dSpriteCollection;
		
		batchedSprite.spriteId = _tk2dSpriteCollection.GetSpriteIdByName( "IMG_policko2"  );
		
		
		batchedSprite.name = String.Empty + _iX + "_" + _iY; 
		
		batchedSprite.relativeMatrix.SetTRS(
			new Vector3( 
				_v3AllStaticObjectPosition[ _iX,_iY].x, 
				_v3AllStaticObjectPosition[ _iX,_iY].y, 
				_v3AllStaticObjectPosition[ _iX,_iY].z  + .5f ),
			Quaternion.identity,
			new Vector3(1.25f,1.25f,1)
		);
		
		if( _iType == -1
		
		){
			batchedSprite.localScale = _confGame._v3ScaleInv;
			batchedSprite.baseScale = _confGame._v3ScaleInv;
		}else{
			
		}
		
		_tk2dStaticBatcher2.batchedSprites[ _iPosition ] = batchedSprite;
		
		// The shifted position is repeated here so that the matrix and the position field agree.
		_tk2dStaticBatcher2.batchedSprites[ _iPosition ].position = new Vector3( 
				_v3AllStaticObjectPosition[ _iX,_iY].x, 
				_v3AllStaticObjectPosition[ _iX,_iY].y, 
				_v3AllStaticObjectPosition[ _iX,_iY].z  + .5f );
	}
	
	
	private void createStaticBlockGameWorldObject( int _iX, int _iY, int _iType, int _iPosition ){ 
		
		
		tk2dBatchedSprite batchedSprite = new tk2dBatchedSprite(); 
		
		batchedSprite.spriteCollection = _tk2dSpriteCollection;
		
		if( _iType - 2 >= 0 )
		{ 
			
			if( _iType == 100 ){
				batchedSprite.spriteId = _tk2dSpriteCollection.GetSpriteIdByName(  "SprGameObjectEscapeGenerator2" );

			}else{ 
			
				batchedSprite.spriteId = _tk2dSpriteCollection.GetSpriteIdByName( _confGame._sWorldBlockName + _confGame._sSeparator + ( _iType - 2 )  );
			
			}
		}else{
			_iType = 0;
			batchedSprite.spriteId = _tk2dSpriteCollection.GetSpriteIdByName( _confGame._sWorldBlockName + _confGame._sSeparator + 0  );
			
		}
		
		batchedSprite.name = String.Empty + _iX + "_" + _iY; 
		
		
		batchedSprite.relativeMatrix.SetTRS(
			
			_v3AllStaticObjectPosition[ _iX,_iY],
		    Quaternion.identity,
		    Vector3.one 
		);
		
		if( _iType == _confGame._iStartValue ){
			batchedSprite.localScale = _confGame._v3ScaleInv;
			batchedSprite.baseScale = _confGame._v3ScaleInv;
		}else{
			
		}
		
		_tk2dStaticBlocksBatcher.batchedSprites[ _iPosition ] = batchedSprite;
		
		_tk2dStaticBlocksBatcher.batchedSprites[ _iPosition ].position = _v3AllStaticObjectPosition[ _iX,_iY];
	}
	
	
	/// <summary>
	/// Builds one piece sprite. The _iType argument is replaced by a random colour from 0 up to,
	/// but not including, upper_limit_colors. The colour is rerolled until it differs from the
	/// previous piece, so consecutive cells in build order, including across row ends, never share
	/// a colour.
	/// </summary>
	private void createStaticJewelGameWorldObject( int _iX, int _iY,int _iType, int _iBonus, int _iPosition ){ 
		
		
		tk2dBatchedSprite batchedSprite = new tk2dBatchedSprite(); 
		
		
		
		batchedSprite.spriteCollection = _tk2dSpriteCollection;
		
		_iType = UnityEngine.Random.Range(0, (int)Game.ColorsModifier.upper_limit_colors); 
		 
		// At least two colours are needed, or this loop can never finish.
		while(_iType == _iLastJewelType ){  
			_iType = UnityEngine.Random.Range(0, (int)Game.ColorsModifier.upper_limit_colors);
		}
		
		_iLastJewelType = _iType;
		// The sprite name is _sGameObjectName followed by the colour number, so colour 3 appends
		// "3".
		batchedSprite.spriteId = _tk2dSpriteCollection.GetSpriteIdByName( _confGame._sGameObjectName + _iType );
			
		//	NOT USED
		if( _iBonus != (int)Game.BonusModifier.normal ){ 
			
		}
		
		
		batchedSprite.name = String.Empty + _iX + "_" + _iY; 
		
		batchedSprite.relativeMatrix.SetTRS(
			_v3AllStaticObjectPosition[ _iX,_iY],
		    Quaternion.identity,
		    Vector3.one 
		);
		

		// Hides the piece on holes (-1), as the tile layers do; 0 is a playable cell.
		if(  _iGameWorld[ _iPosition ] == -1 ){
			batchedSprite.localScale = _confGame._v3ScaleInv;
			batchedSprite.baseScale = _confGame._v3ScaleInv;
		}else{
			
		}
		
		_tk2dStaticJewelBatcher.batchedSprites[ _iPosition ] = batchedSprite;
		
		_tk2dStaticJewelBatcher.batchedSprites[ _iPosition ].position = _v3AllStaticObjectPosition[ _iX,_iY];
	}
	
	/// <summary>
	/// Moves both tile layer objects to (_iStartValue, _iStartValue, _iDefNegIntVal) at unit scale,
	/// turns off collider generation and asks each tk2dStaticSpriteBatcher to build its batch from
	/// its filled sprite array.
	/// </summary>
	private void buildStaticBactch(){
		
		_goGameWorldStatic.transform.position = new Vector3( 
		                                                    	_confGame._iStartValue, 
		                                                        _confGame._iStartValue, 
		                                                        _confGame._iDefNegIntVal );
		
		_goGameWorldStatic.transform.localScale = Vector3.one;
		
		
		_goGameWorldStatic.GetComponent< tk2dStaticSpriteBatcher >().SetFlag( tk2dStaticSpriteBatcher.Flags.GenerateCollider,false);
		_goGameWorldStatic.GetComponent< tk2dStaticSpriteBatcher >().Build();
		
		
		_goGameWorldStatic2.transform.position = new Vector3( 
		                                                    _confGame._iStartValue, 
		                                                    _confGame._iStartValue, 
		                                                    _confGame._iDefNegIntVal );
		_goGameWorldStatic2.transform.localScale = Vector3.one;
		
		
		_goGameWorldStatic2.GetComponent< tk2dStaticSpriteBatcher >().SetFlag( tk2dStaticSpriteBatcher.Flags.GenerateCollider,false);
		_goGameWorldStatic2.GetComponent< tk2dStaticSpriteBatcher >().Build();
		
		
	}
	
	
	/// <summary>
	/// Runs the same steps for whichever layer object createLevelBlocksLayer or
	/// createLevelEscapeLayer bound last.
	/// </summary>
	private void buildStaticBlockBactch(){
		
		_goGameWorldBlocksStatic.transform.position = new Vector3(
																		_confGame._iStartValue,
																		_confGame._iStartValue,
																		_confGame._iDefNegIntVal
																	);
		
		
		_goGameWorldBlocksStatic.transform.localScale = Vector3.one;
		
		
		
		_goGameWorldBlocksStatic.GetComponent< tk2dStaticSpriteBatcher >().SetFlag( tk2dStaticSpriteBatcher.Flags.GenerateCollider,false);
		_goGameWorldBlocksStatic.GetComponent< tk2dStaticSpriteBatcher >().Build();
		
	}
	
	/// <summary>
	/// Runs the same steps for the piece layer bound by createFilledLayer.
	/// </summary>
	private void buildStaticJewelBactch(){
		
		_goGameWorldJewelStatic.transform.position = new Vector3( 
		                                                    _confGame._iStartValue, 
		                                                    _confGame._iStartValue, 
		                                                    _confGame._iDefNegIntVal );
		
		_goGameWorldJewelStatic.transform.localScale = Vector3.one;
		
		
		
		_goGameWorldJewelStatic.GetComponent< tk2dStaticSpriteBatcher >().SetFlag( tk2dStaticSpriteBatcher.Flags.GenerateCollider,false);
		_goGameWorldJewelStatic.GetComponent< tk2dStaticSpriteBatcher >().Build();
		
	}
	
	/// <summary>
	/// Returns a point a random 0.1 to 1.99 units above cell (_iX,_iY), at depth _fIndexZ. The
	/// float form of Random.Range can return either bound, and the result is not multiplied by
	/// _v3ScaledVector.
	/// </summary>
	public Vector3 getActivateVector(int _iX, int _iY){
		 
		
		return new Vector3( 
		                   			getPositionX( _iX )
		                   ,			getPositionY( _iY  ) + UnityEngine.Random.Range(0.1f,1.99f)
		                   ,			_confGame._fIndexZ
		);
		
	}
	
	/// <summary>
	/// Starts 2.98 to 4.98 units above the cell and then multiplies each component by
	/// _v3ScaledVector. At a scale of 0.5 the lift becomes 1.49 to 2.49, and z is multiplied by
	/// _iDefIntVal.
	/// </summary>
	public Vector3 getScaledActivateVector(int _iX, int _iY){
		
		
		return Vector3.Scale( 
							  new Vector3( 
		                   							getPositionX( _iX )
		                   ,							getPositionY( _iY  )  + UnityEngine.Random.Range( 2.98f,4.98f )
		                   ,							_confGame._fIndexZ
		                   							),_v3ScaledVector
		                    
        );
		
	}
	
	/// <summary>
	/// Fits the larger board dimension into _fWorldSize units: 6 normally, 5.6 when aspect is below
	/// 0.5 and 5.3 at 0.45 or less. Example: 8 cols by 9 rows at aspect 0.56 gives 6/9, about 0.667.
	/// </summary>
	public float getWorldScale(){ 
		float _fWorldScale = 1.0f; 
		float _fWorldSize = 6;
		if(Camera.main.aspect <= .45f ){
			_fWorldSize = 5.3f;
		}else if(Camera.main.aspect < .5f){
			_fWorldSize = 5.6f;
		}
		
		if( _iTOTAL_COLS > _iTOTAL_ROWS ){
			
			_fWorldScale = _fWorldSize/_iTOTAL_COLS; 
		
		}else{

			_fWorldScale = _fWorldSize/_iTOTAL_ROWS; 
		}
		
		return _fWorldScale;
	}
	
	/// <summary>
	/// Uses the same sizing as getWorldScale for a given column and row count, so 10 columns by 7
	/// rows at aspect 0.6 gives 6/10 = 0.6.
	/// </summary>
	public float getEditorWorldScale( int _iCols, int _iRows  ){ 
		float _fWorldScale = 1.0f; 
		float _fWorldSize = 6;
		if(Camera.main.aspect <= .45f ){
			_fWorldSize = 5.3f;
		}else if(Camera.main.aspect < .5f){
			_fWorldSize = 5.6f;
		}
		
		if( _iCols > _iRows ){
			
			_fWorldScale = _fWorldSize/_iCols; 
		
		}else{

			_fWorldScale = _fWorldSize/_iRows; 
		}
		
		return _fWorldScale;
	}
	
	/// <summary>
	/// Ignores the camera and fits the larger dimension into 4.8 units: 6 by 8 gives 4.8/8 = 0.6.
	/// Equal counts take the rows branch.
	/// </summary>
	public float getQuickViewWorldScale( int _iCols, int _iRows ){ 
		float _fWorldScale = 1.0f; 
		
		if( _iCols > _iRows ){
			
			_fWorldScale = 4.8f/_iCols; 
		
		}else{

			_fWorldScale = 4.8f/_iRows; 
		}
		
		return _fWorldScale;
	}
	
	public Vector3 getScaledVector(){
		
		return _v3ScaledVector ;
	}
	
	/// <summary>
	/// Indexes the game-object position table, so an initialiser must have run and (_iX,_iY) must
	/// lie inside the table; returns that position multiplied by _v3ScaledVector.
	/// </summary>
	public Vector3 getScaledVector( int _iX, int _iY ){ 
		
		return  Vector3.Scale( _v3AllGameObjectPosition[_iX,_iY],_v3ScaledVector ); 
		
	} 
	
	/// <summary>
	/// Caps the scale at 1 so small boards are never enlarged: 4 by 4 at aspect 0.6 gives 6/4 =
	/// 1.5, which is stored as 1.
	/// </summary>
	private void createScaledVector(){
		
		float _fScale = getWorldScale();
		
		if( _fScale > 1 )  {  _fScale= 1; }
		
		_v3ScaledVector =  new Vector3(
			_fScale,
			_fScale,
			_confGame._iDefIntVal );
	}
	
	private void createEditorScaledVector( int _iCols, int _iRows ){
		
		float _fScale = getEditorWorldScale( _iCols, _iRows );
		
		if( _fScale > 1 )  {  _fScale= 1; }
		
		_v3ScaledVector =  new Vector3(
			_fScale,
			_fScale,
			_confGame._iDefIntVal );
	}
	
	/// <summary>
	/// Unlike the other two scaled-vector methods, this one has no cap at 1, so a 3 by 3 preview
	/// gets 4.8/3 = 1.6.
	/// </summary>
	private void createQuickViewScaledVector( int _iCols, int _iRows ){
		
		float _fScale =  getQuickViewWorldScale( _iCols, _iRows );
		
		_v3ScaledVector =  new Vector3(
			_fScale,
			_fScale,
			_confGame._iDefIntVal );
	}
	
	/// <summary>
	/// Gives the x of column _iX for the loaded level. The term derived from the count uses integer
	/// division before _iX is added, so its remainder is dropped. When the count divided by
	/// _iMultiplicator leaves remainder _iStartValue, the first branch adds
	/// _fTileWidth/_iMultiplicator instead. Unlike getPositionY, no _v3Scale factor is applied.
	/// </summary>
	public float getPositionX(int _iX){
	
		
		if( _iTOTAL_COLS % _confGame._iMultiplicator == _confGame._iStartValue ){ 

			return  ( (-(_iTOTAL_COLS/ _confGame._iMultiplicator)+_iX ) * _confGame._fTileWidth + _confGame._fTileWidth/ _confGame._iMultiplicator )
				 ; 
				
		}
		
		return   ( ( -( _iTOTAL_COLS - _confGame._iDefIntVal ) / _confGame._iMultiplicator)+_iX )* _confGame._fTileWidth
				 ;
	}
	
	/// <summary>
	/// Uses the same formula with the column count passed in, so it works before any level is
	/// loaded.
	/// </summary>
	public float getEditorPositionX( int _iX, int _iCols ){ 
		
		if( _iCols % _confGame._iMultiplicator == _confGame._iStartValue ){ 

			return  ( (-(_iCols/ _confGame._iMultiplicator)+_iX ) * _confGame._fTileWidth + _confGame._fTileWidth/ _confGame._iMultiplicator )
				 ; 
				
		}
		
		return   ( ( -( _iCols - _confGame._iDefIntVal ) / _confGame._iMultiplicator)+_iX )* _confGame._fTileWidth
				 ;
		
	}
	
	private float getPositionX(float _iX, int a){
		
		
		if( _iTOTAL_COLS % _confGame._iMultiplicator == _confGame._iStartValue ){ 
		  
			return  ( ( (-(_iTOTAL_COLS/ _confGame._iMultiplicator)+_iX ) * _confGame._fTileWidth + _confGame._fTileWidth/ _confGame._iMultiplicator )
			         ) * _confGame._v3Scale.x; 
				
		}
		
		return   ( ( -( _iTOTAL_COLS - _confGame._iDefIntVal ) / _confGame._iMultiplicator)+_iX )* _confGame._fTileWidth
		          * _confGame._v3Scale.x;
	}
	
	/// <summary>
	/// Mirrors getPositionX for rows, but multiplies by _confGame._v3Scale.y in both branches.
	/// </summary>
	public float getPositionY(int _iY){
		
		if( _iTOTAL_ROWS % _confGame._iMultiplicator == _confGame._iStartValue ){ 
			
			return   ( (-(_iTOTAL_ROWS/_confGame._iMultiplicator )+_iY ) * _confGame._fTileHeight + _confGame._fTileHeight/_confGame._iMultiplicator)
					 * _confGame._v3Scale.y;
			
		}
		
		return   (	 - ( _iTOTAL_ROWS - _confGame._iDefIntVal ) /_confGame._iMultiplicator +_iY )* _confGame._fTileHeight
				 * _confGame._v3Scale.y;
	}
	
	
	/// <summary>
	/// Row form of getEditorPositionX; like getPositionY, it applies _v3Scale.y while the X form
	/// does not.
	/// </summary>
	public float getEditorPositionY(int _iY, int _iRows ){  
		
		if( _iRows % _confGame._iMultiplicator == _confGame._iStartValue ){ 
			
			return   ( (-(_iRows/_confGame._iMultiplicator )+_iY ) * _confGame._fTileHeight + _confGame._fTileHeight/_confGame._iMultiplicator)
					 * _confGame._v3Scale.y;
			
		}
		
		return   (	 - ( _iRows - _confGame._iDefIntVal ) /_confGame._iMultiplicator +_iY )* _confGame._fTileHeight
				 * _confGame._v3Scale.y;
		
	}
	
	/// <summary>
	/// Takes a fractional row index, so positions between rows can be computed; the second
	/// parameter only selects this overload.
	/// </summary>
	public float getPositionY(float _iY, int a){
		
		if( _iTOTAL_ROWS % _confGame._iMultiplicator == _confGame._iStartValue ){ 
			
			return   ( (-(_iTOTAL_ROWS/_confGame._iMultiplicator )+_iY ) * _confGame._fTileHeight + _confGame._fTileHeight/_confGame._iMultiplicator)
					 * _confGame._v3Scale.y;
			
		}
		
		return   (	 - ( _iTOTAL_ROWS - _confGame._iDefIntVal ) /_confGame._iMultiplicator +_iY )* _confGame._fTileHeight
				 * _confGame._v3Scale.y;
	}
}
