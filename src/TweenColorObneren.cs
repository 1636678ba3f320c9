/*
 * A tween that blends from one color to another. The color goes to every UIWidget in the children
 * (and any SysFontText on them), to the renderer's material and to the light; isAlphaOnly limits
 * the change to alpha. Awake caches these targets, and ResetWidget refreshes the widget list after
 * the children change.
 */
using UnityEngine;

/// <summary>
/// Tween the object's color.
/// </summary>

[AddComponentMenu("NGUI/Tween/ColorObneren")]
public class TweenColorObneren : UITweenerObneren
{
	public Color from = Color.white;
	public Color to = Color.white;
	public bool isAlphaOnly = false;

	Transform mTrans;
	UIWidget[] mWidget;
	Material mMat;
	Light mLight;

	public Color color
	{
		get
		{
			// The getter reads the first widget, then the light, then the material. If none of
			// them exists, it returns black.
			if (mWidget != null && mWidget.Length > 0 && mWidget[0])
			{
				return mWidget[0].color;
			}
			else if (mLight != null)
			{
				return mLight.color;
			}
			else if (mMat != null)
			{
				return mMat.color;
			}
			return Color.black;
		}
		set
		{
			if (isAlphaOnly == true)
			{
				if (mWidget != null)
				{
                	for (int i = 0; i < mWidget.Length; ++i)
					{
						// Each widget keeps its RGB and takes only the alpha from the tweened
						// value.
						Color c = new Color(mWidget[i].color.r, mWidget[i].color.g, mWidget[i].color.b, value.a);
						mWidget[i].color = c;
						
						SysFontText sysFont = mWidget[i].GetComponent<SysFontText>();
						
						if (sysFont != null)
						{
							sysFont.FontColor = c;
						}
					}					
				}
				
				if (mMat != null)
				{
					Color c = new Color(mMat.color.r, mMat.color.g, mMat.color.b, value.a);
					mMat.color = c;
				}
				
				if (mLight != null)
				{
					Color c = new Color(mLight.color.r, mLight.color.g, mLight.color.b, value.a);
					mLight.color = c;
					// The light stays on only while its RGB sum is above 0.01. In alpha mode the
					// RGB does not change, so alpha alone never switches the light.
					mLight.enabled = (mLight.color.r + mLight.color.g + mLight.color.b) > 0.01f;
				}			
			}
			else
			{
				if (mWidget != null)
				{
                	for (int i = 0; i < mWidget.Length; ++i)
					{
						mWidget[i].color = value;
						
						SysFontText fontText = mWidget[i].GetComponent<SysFontText>();
						
						if (fontText != null)
						{
							fontText.FontColor = value;
						}
					}
				}
				
				if (mMat != null)
				{
					mMat.color = value;
				}
				
				if (mLight != null)
				{
					mLight.color = value;
					mLight.enabled = (value.r + value.g + value.b) > 0.01f;
				}	
			}
		}
	}
	
    void Awake()
	{
		mWidget = GetComponentsInChildren<UIWidget>();
	
		Renderer ren = renderer;
		// Reading renderer.material gives this renderer its own material instance, which is what
		// gets tinted.
		if (ren != null) mMat = ren.material;
		
		mLight = light;
	}
	
	/// <summary>
	/// Linear blend. For example, from white to black at factor 0.25 gives (0.75, 0.75, 0.75, 1).
	/// </summary>
	override protected void OnUpdate(float factor, bool isFinished) { color = from * (1f - factor) + to * factor; }

    /// <summary>
	/// Tween the value.
	/// </summary>

	static public TweenColor Begin(GameObject go, float duration, Color color)
	{
		// Starts a TweenColor on go for the given duration, beginning from its current color.
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;
		return comp;
	}
	
	public void ResetWidget()
	{
		mWidget = GetComponentsInChildren<UIWidget>();
	}
}
