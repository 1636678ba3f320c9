/*
 * Orthographic camera that fits BASE_WIDTH into its viewport after the base class sets the rect.
 */
using UnityEngine;

//------------------------
// 2Dカメラ制御
//------------------------

public class Camera2D : GameCamera 
{
	protected override void Awake()
	{
		base.Awake();	
	}
	
	protected override void Start () 
	{
		base.Start();
		
		Set2DCameraSize(BASE_WIDTH);
	}
	
	protected override void Update () 
	{
		base.Update();
	}
	
	// 2Dカメラのサイズを調整
	// 引数 width:指定先の横幅
	protected void Set2DCameraSize(float width)
	{	
		float CameraSize = 1.0f;
		// A rect narrower than full width is pillarboxed, so the size uses the visible pixel
		// width; otherwise the width is scaled by the rect height.
		if (camera.rect.width < 1.0f)
		{
			CameraSize = width / (Screen.width * camera.rect.width);
		}
		else
		{
			CameraSize = width / (Screen.width / camera.rect.height);
		}
		
		camera.orthographicSize = CameraSize;
	}
}
