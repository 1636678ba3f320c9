// Stand-in for NGUI (2.x) controls: UIInput, UIPopupList, UICheckbox, UIImageButton, UIButtonMessage,
// UICamera. Controls hold their values.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (label != null) label.text = mText;
		}
	}

	void Awake()
	{
		if (label == null) label = GetComponentInChildren<UILabel>();
	}
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public string selection;
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked = true;
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;

	// The sprite names are read when the button is enabled and when it is pressed.
	void OnEnable()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
		if (target != null) target.spriteName = normalSprite;
	}

	void OnPress(bool pressed)
	{
		if (target != null) target.spriteName = pressed ? pressedSprite : normalSprite;
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
}

public class UICamera : MonoBehaviour
{
	// Layers whose objects receive touch events.
	public int eventReceiverMask = -1;
}
