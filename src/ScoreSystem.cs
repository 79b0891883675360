using UnityEngine;

/// <summary>
/// Plain serializable data, so every value is set in the Inspector and starts at zero.
/// </summary>
[System.Serializable]
public class ScoreSystem
{
    public int _iScoreJewel; // Each diamond.
    public int _iScoreVertical; // Each element of a vertical group.
    public int _iScoreHorizontal; // Each element of a horizontal group.
    public int _iScoreAround; // Each element of 4 around block. - activates earth effect, shake.
    public int _iScoreSpektrum; // Each element of spektrum.
    public int _iScoreHorVerComb; // If group is both vertical and horizontal.
    public int _iScoreAroundComb; // Each element polyspaz with normal around.
    public int _iScoreDoubleAroundComb; // Each element when two around polyspaz combines - one of them jewel.
    /// <summary>
    /// Counts only once every element of the block is harmed, not per hit.
    /// </summary>
    public int _iScoreBlock; // Each piece of ice cream block. Just when all element is harmed.
    public int _iScoreBox; // Just when box element is harmed.
    public int _iScoreCage; // Just when cage element is harmed.
    public int _iScoreHappyMmnt; // Each element happy + 40 ~ 50 then the point.
    public int _iScoreDownFall; // Each item fall from top of screen.
    public int _iScoreEscape; // 2,000 points + _iGravSpeed*20.
}
