// Stand-in for NGUI (2.x) widgets: UIWidget, UILabel, UIFont, UISprite, UISlicedSprite, UITexture, UIAtlas.
// Nothing is drawn; a widget holds what is written to it.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	[SerializeField] Material mMat;
	[SerializeField] Texture mTex;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public virtual Material material { get { return mMat; } set { mMat = value; } }

	public virtual Texture mainTexture { get { return mTex; } set { mTex = value; } }

	// Size in units of the widget's scale.
	public virtual Vector2 relativeSize { get { return new Vector2(1f, 1f); } }

	// Sizes depend on atlas and texture pixels, which are not kept here.
	public virtual void MakePixelPerfect() { }

	// NGUI rebuilds the geometry here; there is no geometry to rebuild.
	public virtual void Update() { }
}

public class UIFont : MonoBehaviour { }

public class UILabel : UIWidget
{
	public UIFont font;
	public int lineWidth;
	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	// The text as shown: nothing is cut, so it is the text itself.
	public string processedText { get { return mText; } }

	// Each character counts one unit wide and each line one unit high; with a line width, lines
	// wrap at lineWidth pixels (the scale being the font size in pixels).
	public override Vector2 relativeSize
	{
		get
		{
			float scale = transform.localScale.x;
			int perLine = (lineWidth > 0 && scale > 0f) ? Mathf.Max(1, (int)(lineWidth / scale)) : int.MaxValue;
			int lines = 0, widest = 0;
			foreach (string line in mText.Split('\n'))
			{
				int n = line.Length;
				int rows = n == 0 ? 1 : (n + perLine - 1) / perLine;
				lines += rows;
				widest = Mathf.Max(widest, Mathf.Min(n, perLine));
			}
			return new Vector2(widest, lines);
		}
	}
}

public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial;
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;

	// A sprite draws with its atlas' material; one whose prefab names no atlas (a plain prefab
	// cannot) draws with a blank material of its own.
	public override Material material
	{
		get { return atlas != null ? atlas.spriteMaterial : base.material ?? (base.material = new Material((Shader)null)); }
		set { if (atlas != null) atlas.spriteMaterial = value; else base.material = value; }
	}

	public override Texture mainTexture
	{
		get { Material m = material; return m != null ? m.mainTexture : null; }
		set { Material m = material; if (m != null) m.mainTexture = value; }
	}
}

public class UISlicedSprite : UISprite { }

public class UITexture : UIWidget { }
