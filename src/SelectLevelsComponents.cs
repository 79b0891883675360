using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable lets Unity save these public GameObject references and show them in the Inspector
/// when a component holds this class in a serialized field.
/// </summary>
[Serializable]
public class SelectLevelsComponents
{
    public GameObject _goBtnBack;
    public GameObject _goUnvCenter;
    public GameObject _goContent;
    public GameObject _goBtnLevelPrefab;
    public GameObject _goLevelUI;
    public GameObject _goSets;
    public GameObject _goLeftArrowPrefab;
    public GameObject _goRightArrowPrefab;
    public GameObject _goSetPrefab;
    public GameObject _goLabel;
    public GameObject _goButtons;

    public GameObject _goKura;
    public GameObject[] _goBtnLevels = null;

    /// <summary>
    /// The finalizer body is empty, so collecting an instance releases nothing and leaves every
    /// referenced GameObject untouched.
    /// </summary>
    ~SelectLevelsComponents()
    {
    }
}
