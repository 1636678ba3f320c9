// Stand-in for NGUI (2.x) panels and layout: UIPanel, UIDrawCall.Clipping, UIGrid, UIDraggablePanel,
// UIScrollBar, SpringPanel. Panels and scroll parts hold their values; UIGrid lays out its children.
using UnityEngine;

public class UIDrawCall
{
	public enum Clipping { None, SoftClip }
}

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	// Clip area: centre x, y and size z (width), w (height).
	public Vector4 clipRange;
}

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	// Places the active children in one column from the top, in child order.
	public void Reposition()
	{
		Transform t = transform;
		int i = 0;
		for (int c = 0; c < t.childCount; ++c)
		{
			Transform child = t.GetChild(c);
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(0f, -cellHeight * i, child.localPosition.z);
			++i;
		}
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	// Scrolls back to the start; nothing is scrolled here.
	public void ResetPosition() { }
}

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue;
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
}
