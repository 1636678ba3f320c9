using UnityEngine;

/// <summary>
/// Copies text to the system clipboard.
/// </summary>
public class McPaste
{
	public static void PasteText(string text)
	{
		GUIUtility.systemCopyBuffer = text;
	}
}
