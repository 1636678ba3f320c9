/*
 * Common button that carries a stage id, which QuestStageTable writes onto a row's start button;
 * Awake zeroes it and resets button state.
 */
using UnityEngine;

public class MenuPageQuestStageButton : CommonButton {
	private int		m_StageId;
	private bool	m_ConnectEnable;


	public int stageId
	{
		get { return m_StageId; }
		set { m_StageId = value; }
	}

	protected override void Awake() {
		m_StageId = 0;
		m_IsTap = false;
		m_IsPressed = false;
		m_PressedTime = 0f;
		m_IsColliEnable = true;
	}
}
