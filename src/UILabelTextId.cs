using UnityEngine;

[AddComponentMenu("PlayMaker/Obneren/UILabelTextId")]
public class UILabelTextId : MonoBehaviour {

	public int m_TextId;
	
	private UILabel m_Label = null;
	private int m_PrevTextId = 0;
	
	// Use this for initialization
	void Awake () {
		m_Label = this.GetComponent<UILabel>();
		// The previous id starts at 0, so a text id of 0 never sets the label.
		m_PrevTextId = 0;
	}
	
	// Use this for initialization
	void Start () {
		_SetText();
	}
	
	// Update is called once per frame
	void Update () {
		_SetText();
	}
	
	void _SetText()
	{
		// The label is written only when the id changes, so per-frame polling stays cheap.
		if( m_TextId != m_PrevTextId )
		{
			if( m_Label != null )
			{
				m_Label.text = TextData.GetTextByID(m_TextId);
			}
			
			// Recorded even without a label, so nothing is written again until the id changes.
			m_PrevTextId = m_TextId;
		}
	}

}
