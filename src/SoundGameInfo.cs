/*
 * Serializable group of six AudioClip references for booster, escaper and downfall sounds, kept as
 * one field.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundGameInfo {

    public AudioClip _acBooster;
    public AudioClip _acDestroyBooster;
    public AudioClip _acRandomBooster;
    public AudioClip _acExtraMoveBooster;
    public AudioClip _acEscaper;
    public AudioClip _acDownfall;
} // class SoundGameInfo
