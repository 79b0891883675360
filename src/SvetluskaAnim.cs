using UnityEngine;

/// <summary>
/// Marks a firefly child of the menu's play button (ButtonsController.deactivateFireflies looks
/// for it); it has no behaviour of its own.
/// </summary>
public class SvetluskaAnim : MonoBehaviour {
}
