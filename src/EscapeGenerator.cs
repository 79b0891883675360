/*
 * Once activated with a coordinate pair, spins two assigned objects in opposite directions every
 * frame and keeps a tested flag that callers set, read and reset.
 */
using UnityEngine;

public class EscapeGenerator : MonoBehaviour
{
    /// <summary>
    /// Background z-angle step per frame: 4 degrees.
    /// </summary>
    Vector3 _v3Left = new Vector3( 0, 0, 4);
    /// <summary>
    /// Foreground z-step of -5.5 degrees, turning it the opposite way.
    /// </summary>
    Vector3 _v3Right = new Vector3( 0, 0, -5.5f);

    public GameObject _goVirBg, _goVirFg;
    public int _iX, _iY;
    bool _bIsActive;
    bool _bTestedToAdd;
    

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(_bIsActive)
        {
            rotote();
        }
    }

    public void activateEscapeGenerator(int _ix, int _iy)
    {
        _iX = _ix;
        _iY = _iy;
        _bIsActive = true;
    }

    void rotote()
    {
        _goVirBg.transform.eulerAngles += _v3Left;
        _goVirFg.transform.eulerAngles += _v3Right;
    }

    public void setTested(bool _bTested = true)
    {
        _bTestedToAdd = _bTested;
    }

    public bool isTested()
    {
        return _bTestedToAdd;
    }

    public void resetTested()
    {
        setTested(false);
    }
}
