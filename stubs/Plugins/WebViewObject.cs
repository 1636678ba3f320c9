// Stand-in for the unity-webview plug-in's WebViewObject. No page is loaded or shown and no message
// comes back.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public void Init(Action<string> callback) { }
	public void LoadURL(string url) { }
	public void SetMargins(int left, int top, int right, int bottom) { }
	public void SetVisibility(bool visible) { }
}
