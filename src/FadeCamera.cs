/*
 * 2D camera whose Start replaces the base setup. Screens narrower than 2:3 use the full screen
 * rect; others use the 640x960 base rect.
 */
using UnityEngine;

public class FadeCamera : Camera2D 
{
	protected override void Awake()
	{
		base.Awake();	
	}
	
	protected override void Start () 
	{
		// Set Camera
		float ScreenRatio = (float)Screen.width / Screen.height;
		if(ScreenRatio < 2.0f / 3.0f)
		{
			// ２：３より縦長だった場合は縦横比を合わせず、描画サイズをスクリーンに依存
			SetCameraRect(Screen.width, Screen.height);
		}
		else
		{
			SetCameraRect(BASE_WIDTH, BASE_HEIGHT);
		}	
		
		Set2DCameraSize(BASE_WIDTH);
	}
	
	protected override void Update () 
	{
		base.Update();
	}
}
