using UnityEngine;

/// <summary>
/// Small helpers.
/// </summary>
public static class Util {

	// one log line: "<class> <method>: <message>"
	public static void WriteLog(string _sClass, string _sMethod, string _sMessage) {
		Debug.Log(_sClass + " " + _sMethod + ": " + _sMessage);
	}
}
