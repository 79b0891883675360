using UnityEngine;

/// <summary>
/// One level file (Resources/Stage_00/levels<N>), read by LevelConfig.loadLevelFromAssetData.
/// Every array has maxCol*maxRow entries, the top row first.
/// </summary>
public class Level : ScriptableObject {

	public int		maxCol;
	public int		maxRow;
	public int		color;			// colours in play; random jewels get 0..color-1

	public int		minScore;		// 1, 2 and 3 stars (the goal modes force 1000 for 1 star)
	public int		midScore;
	public int		maxScore;

	public int		move;			// moves (every mode but time)
	public int		time;			// seconds (time mode)
	public int		blocksCount;	// blocks to break (blocks mode)
	public int		croissant;		// pieces to bring down (downfall mode), 0 < croissant <= move
	public int		escOrFallCount;	// escapers to free (escape mode)

	public bool		moveMode;
	public bool		timeMode;
	public bool		blocksMode;
	public bool		escapeMode;
	public bool		fallMode;

	public bool		defineBalloons;
	public bool		defineFallObj;
	public bool		wrap;			// diagonal slides and top-row refill

	public int[]	world;			// < 0 a cell, otherwise a hole
	public int[]	block;			// 2..4 a block with 1..3 layers
	public int[]	vir;			// 100 an escape generator
	public int[]	balloons;		// a fixed colour, or 55555 for a random one
	public int[]	balloonsBonus;	// 10/20/30/40 bombs, 50 escaper, 60 downfall piece, 100..102 box
	public int[]	balloonsExtra;	// 200..202 rope with 1..3 levels
}
