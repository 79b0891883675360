/*
 * Serializable group of five AnimationClip references that Unity can store and edit as one field.
 */
using System;
using UnityEngine;

[Serializable]
public class IndicatorAnimInfo {
    public AnimationClip _moves;
    public AnimationClip _block;
    public AnimationClip _escape;
    public AnimationClip _downfall;
    public AnimationClip _time;
} // class IndicatorAnimInfo
