/*
 * Serializable set of jewel audio clips; the array fields can hold several clips each, while the
 * other fields hold one.
 */
using UnityEngine;

[System.Serializable]
public class JewelSounds
{
	public AudioClip[] _destroyJewel;
    public AudioClip[] _createBomb;
    public AudioClip[] _bombExplosion;
	public AudioClip	_escaperAudio;
	public AudioClip	_cageAudio;
	public AudioClip	_boxAudio;
}
