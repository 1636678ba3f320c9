/*
 * Debug helpers whose bodies are empty here: Assert and both log calls do nothing, and LogScreen
 * always returns null.
 */
using UnityEngine;

public class DebugCommon {

	public static void Assert(bool condition, object warning = null) {
	}

	public static GameObject LogScreen(string text, Vector2 position, int fontsize = 16, GameObject logObject = null) {
		return null;
	}

	public static void DebugLog(object textObject) {
	}

	public static void DebugLogWarning(object textObject) {
	}
}
