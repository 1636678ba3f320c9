/*
 * Common button that carries a coop id; Awake zeroes it and resets tap, press and collider state.
 */
using UnityEngine;

public class MenuPageQuestCoopButton : CommonButton {
	private int	m_CoopId;

	
	public int coopId {
		get { return m_CoopId; }
		set { m_CoopId = value; }
	}
	
	protected override void Awake() {
		m_CoopId = 0;
		m_IsTap = false;
		m_IsPressed = false;
		m_PressedTime = 0f;
		m_IsColliEnable = true;
	}
}
