/*
 * Declares a serializable class with no members, holding no data.
 */
using UnityEngine;

[System.Serializable]
public class JewelArrays
{

}
