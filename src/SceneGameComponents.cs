using UnityEngine;

/// <summary>
/// Serializable holder of the game scene's objects: top bar, mode labels, rules panels, star bar,
/// booster buttons and windows. Game reads it too, through SceneGame._components.
/// </summary>
[System.Serializable]
public class SceneGameComponents
{
	public GameObject _goPauseBtn;
	public GameObject _goGameTopBar;
	public GameObject _goWinGoal;
	public GameObject _goWinRules;

	// Score and the label of each mode
	public GameObject _goScore;
	public GameObject _goModeLblMoves;
	public GameObject _goModeLblTime;
	public GameObject _goModeLblBlocksMoves;
	public GameObject _goModeLblBlocksBlocks;
	public GameObject _goModeLblDownfallFalls;
	public GameObject _goModeLblDownfallMoves;
	public GameObject _goModeLblEscapeEscp;
	public GameObject _goModeLblEscapelMoves;
	public GameObject _goMoveLess;

	// One rules panel per mode; the time one also carries the countdown sound
	public GameObject _goRulesMoves;
	public GameObject _goRulesTime;
	public GameObject _goRulesBlocks;
	public GameObject _goRulesEscape;
	public GameObject _goRulesDownfall;

	// Star bar
	public GameObject _goStarBar;
	public GameObject _goProgressBar;
	public GameObject _goStar1;
	public GameObject _goStar2;
	public GameObject _goStar3;

	public GameObject _goUnvGameArea;
	public GameObject _goUnvTopArea;

	// Boosters
	public GameObject _goBonusDestroy;
	public GameObject _goBonusDestroyLabel;
	public GameObject _goBonusDestroySelector;
	public GameObject _goBonusMove;
	public GameObject _goBonusMoveLabel;
	public GameObject _goBonusMoveSelector;
	public GameObject _goBonusMovePS;
	public GameObject _goBonusRandom;
	public GameObject _goBonusRandomLabel;
	public GameObject _goBonusRandomSelector;

	// Targets: where downfall pieces fly to, where happy-moment fireballs start
	public GameObject _goDowngfallTarget;
	public GameObject _goHappyMoment;
}
