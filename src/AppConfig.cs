using UnityEngine;

/// <summary>
/// Application settings on the manager object; nothing reads a value from it yet
/// (AppController.GetConfigApp only hands it out).
/// </summary>
public class AppConfig : MonoBehaviour {
}
