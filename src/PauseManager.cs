/// <summary>
/// Global pause held as one bit field, shared by the pusher objects, effects, animations and UI.
/// Each caller sets or clears its own bits (2 to 512) and tests the bits it cares about; 1022
/// covers all nine. Numbers used directly by callers: 16 skill, 32 item and shop menus, 64 after a
/// battle (the LOADING1 bit that a continue clears), 256 battle transitions, 512 tutorials.
/// </summary>
public static class PauseManager
{
	/// <summary>
	/// Every pause bit.
	/// </summary>
	private const int PAUSE_ALL = 1022;

	/// <summary>
	/// Named bits of the quest scene.
	/// </summary>
	public enum EPauseType
	{
		ePAUSE_TOUCH		= 1 << 1,
		ePAUSE_LOADING1		= 1 << 6,
		ePAUSE_SCENE_TRANS	= 1 << 3,
		ePAUSE_LOADING2		= 1 << 2,
		ePAUSE_TUTORIAL		= 1 << 9,
	}

	public enum Mask
	{
		ACTIVE_SKILL		= 1 << 4,
	}

	/// <summary>
	/// The masks below are tested without a cast, so they are plain int constants. The pusher,
	/// the slot and the skill button stop for any pause.
	/// </summary>
	public static class PriNo
	{
		public const int slide = PAUSE_ALL;
	}

	public static class EPAUSE_DETAIL
	{
		public const int eDETAIL_SLOT = PAUSE_ALL;
	}

	public static class EPauseBitType
	{
		public const int ePAUSE_BIT_SKILL_BUTTON = PAUSE_ALL;
	}

	private static int m_Pause = 0;

	/// <summary>
	/// Sets (isPause true) or clears the given bits; the other bits are kept. With no mask the
	/// tutorial bit is set or cleared: the battle tutorial's pause, which the skill's masks leave out.
	/// </summary>
	public static void SetPause( bool isPause, int mask = (int)EPauseType.ePAUSE_TUTORIAL )
	{
		if( isPause )
		{
			m_Pause |= mask;
		}
		else
		{
			m_Pause &= ~mask;
		}
	}

	/// <summary>
	/// True while any of the given bits is set.
	/// </summary>
	public static bool IsPause( int mask )
	{
		return ( m_Pause & mask ) != 0;
	}

	public static int GetPause()
	{
		return m_Pause;
	}
}
