using UnityEngine;

/// <summary>
/// A CommonButton with a text label on a child object.
/// </summary>
public class LabelButton : CommonButton
{
	private UILabel m_Label;

	/// <summary>
	/// Public so that a button copied in the same frame can be set up before its text is changed.
	/// </summary>
	public new void Start()
	{
		base.Start();
		m_Label = GetComponentInChildren<UILabel>();
	}

	public void SetText(string text)
	{
		m_Label.text = text;
	}
}
