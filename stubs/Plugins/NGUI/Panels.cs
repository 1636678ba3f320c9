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
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	// Cells per row; 0 puts every child in one column.
	public int maxPerLine;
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

	// Places the active children in rows from the top left, in child order.
	public void Reposition()
	{
		Transform t = transform;
		int i = 0;
		for (int c = 0; c < t.childCount; ++c)
		{
			Transform child = t.GetChild(c);
			if (!child.gameObject.activeSelf) continue;
			int x = maxPerLine > 0 ? i % maxPerLine : 0;
			int y = maxPerLine > 0 ? i / maxPerLine : i;
			child.localPosition = new Vector3(cellWidth * x, -cellHeight * y, child.localPosition.z);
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
