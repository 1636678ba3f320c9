/*
 * Label button that carries a quest area id; Awake zeroes it and resets tap, press and collider
 * state.
 */
using UnityEngine;

public class MenuPageQuestAreaButton : LabelButton {
	private int	m_AreaId;

	
	public int areaId {
		get { return m_AreaId; }
		set { m_AreaId = value; }
	}

	protected override void Awake() {
		m_AreaId = 0;
		m_IsTap = false;
		m_IsPressed = false;
		m_PressedTime = 0f;
		m_IsColliEnable = true;
	}
}
