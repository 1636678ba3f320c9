using UnityEngine;

/// <summary>
/// Ticker that scrolls its child label from right to left through the clipped window of its
/// own UIPanel, starting again at the right edge once the text has left on the left. It sits on
/// the menu header (jackpot_label_window), the menu footer (footer_label_window) and the quest
/// and tutorial screens (clip_panel); the mode names the place, and every mode scrolls alike. In
/// footer mode the caller writes the text through label; the other modes show the label's own
/// text.
/// </summary>
public class MarqueeText : MonoBehaviour
{
	public enum EMarqueeTextMode
	{
		eMODE_MENU,
		eMODE_FOOTER,
		eMODE_QUEST,
		eMODE_TUTORIAL_BOSS,
		eMODE_TUTORIAL_QUEST,
	}

	private const float SCROLL_SPEED = 100f;	// units a second

	private UILabel	m_Label = null;

	public UILabel label
	{
		get
		{
			if( m_Label == null )	m_Label = GetComponentInChildren<UILabel>();
			return m_Label;
		}
	}

	/// <summary>
	/// Starts the text again from the right edge.
	/// </summary>
	public void SetMode( EMarqueeTextMode mode )
	{
		_SetStartPosition();
	}

	void Update()
	{
		Transform labelTrans = label.transform;
		Vector3 pos = labelTrans.localPosition;
		pos.x -= SCROLL_SPEED * Time.deltaTime;
		labelTrans.localPosition = pos;

		// The label is left-pivoted (see _SetStartPosition), so it has left the window once its
		// right end is past the left edge.
		float width = label.relativeSize.x * labelTrans.localScale.x;
		if( pos.x + width < _GetWindowLeft() )
		{
			_SetStartPosition();
		}
	}

	private void _SetStartPosition()
	{
		UIPanel panel = GetComponent<UIPanel>();
		label.pivot = UIWidget.Pivot.Left;
		Transform labelTrans = label.transform;
		Vector3 pos = labelTrans.localPosition;
		pos.x = panel.clipRange.x + panel.clipRange.z * 0.5f;
		labelTrans.localPosition = pos;
	}

	private float _GetWindowLeft()
	{
		UIPanel panel = GetComponent<UIPanel>();
		return panel.clipRange.x - panel.clipRange.z * 0.5f;
	}
}
