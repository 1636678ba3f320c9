/*
 * Base camera that, at Start, sets the viewport rect to the 640x960 base aspect, adding side bars
 * or top and bottom bars to fit the screen.
 */
using UnityEngine;

//------------------------
// ゲームカメラ制御
//------------------------

public class GameCamera : MonoBehaviour 
{
	//iPhoneの大きさ
	// 基準とするカメラのサイズ
	protected const float BASE_WIDTH = 640.0f;
	protected const float BASE_HEIGHT = 960.0f;
	protected const float IPHONE5_HEIGHT = 1136.0f;
	
	protected virtual void Awake()
	{
	}
	
	protected virtual void Start () 
	{
		SetCameraRect(BASE_WIDTH, BASE_HEIGHT);
	}
	
	protected virtual void Update () 
	{
	}
	
	/// <summary>
	/// カメラの描画サイズを設定
	/// </summary>
	protected void SetCameraRect(float width, float height)
	{
		Camera camera = GetComponent<Camera>();
		float rectX = 0f;
		float rectY = 0f;
		float rectW = 1f;
		float rectH = 1f;
	
		float ScreenRatio = (float)Screen.width / Screen.height;
		float BaseRatio = width / height;
	
		float NoOffset = ScreenRatio / BaseRatio;
	
		// Example: on a 768x1024 screen (0.75 vs 0.667), NoOffset is 1.125, so rectW = 0.889 and
		// rectX = 0.056. On 640x1136 the second branch gives rectH = 0.845 and rectY = 0.078.
		if (width / height < (float)Screen.width / (float)Screen.height) 
		{
			float offset = 1.0f / NoOffset;
			rectX = (1.0f - offset) / 2.0f;
			rectW = offset;
		} 
		else if (height / width < (float)Screen.height / (float)Screen.width) 
		{
			rectY = (1.0f - NoOffset) / 2.0f;
			rectH = NoOffset;
		}
		camera.rect = new Rect(rectX, rectY, rectW, rectH);
	}
	
}
