using UnityEngine;

/// <summary>
/// A firefly on the menu's play button
/// (ButtonsController.deactivateFireflies finds the fireflies by this component).
/// </summary>
public class SvetluskaAnim : MonoBehaviour {
}
