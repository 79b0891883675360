/*
 * Gathers the references a game-over screen needs: buttons, star sprites, particle systems, text
 * objects, sound clips and a reward window, grouped by Header labels. The class has no behaviour,
 * so code that holds an instance reads these fields directly, and any reference not assigned in
 * the inspector is null.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable lets Unity save these public fields and show them in the inspector when an instance
/// is a serialized field of a component.
/// </summary>
[Serializable]
public class SceneGameOverComponents
{
    [Header("Scene Buttons")]
    public GameObject _goBtnLevels;
    public GameObject _goBtnNextOrRestart;
    public GameObject _goBtnRestartOrHome;

    [Header("Scene Game Objects")]
    public GameObject _goUnvWindow;
    public GameObject _goKura;

    [Header("Scene Sprites")]
    public GameObject _goSprBtnNextOrRestartButton;
    public GameObject _goSprBtnNextOrRestartParticles;
    public GameObject _goSprBtnNextOrRestart;
    public GameObject _goSprBtnRestartOrHome;
    /// <summary>
    /// Each of the three stars has its own base, background and clipped object.
    /// </summary>
    public GameObject _goSprStar1;
    public GameObject _goSprStar1Bg;
    public GameObject _goSprStar1Clipped;
    public GameObject _goSprStar2;
    public GameObject _goSprStar2Bg;
    public GameObject _goSprStar2Clipped;
    public GameObject _goSprStar3;
    public GameObject _goSprStar3Bg;
    public GameObject _goSprStar3Clipped;
    public GameObject _goSprLabel;

    [Header("Scene Particle Systems")]
    public GameObject _goPsStar1;
    public GameObject _goPsStar2;
    public GameObject _goPsStar3;
    public GameObject _goPsScore;
    
    [Header("Scene Texts")]
    public GameObject _goFntTitle;
    public GameObject _goFntLevel;
    public GameObject _goFntScore;
    public GameObject _goFntScoreLabel;
    public GameObject _goFntBestScore;
    public GameObject _goFntBestScoreLabel;
    public GameObject _goFntMovesCounter;
    public GameObject _goFntScoreBeforeHappy;

    [Header("Scene Sounds")]
    public AudioClip _auxWin;
    public AudioClip _auxLose;
    public AudioClip _auxScoreCounting;
    public AudioClip _auxScoreFinish;
    public AudioClip _auxHighscore;

    [Header("Reward Window")]
    public GameObject _goMask;
    public GameObject _goWinWindow;
    public GameObject _goTopLabel;
    public GameObject _goCount;
    public GameObject _goBooster;
    public GameObject _goDesc;

}
