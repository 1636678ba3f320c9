using UnityEngine;

/// <summary>
/// Base of TweenPositionObneren and TweenColorObneren, the game's own form of NGUI's tweener.
/// While enabled it moves tweenFactor by amountPerDelta each frame and hands the factor to
/// OnUpdate. A Once tween disables itself at its end; any other style starts over. SetTime puts
/// the tween at a given elapsed time, which ObnerenAnimation uses to resume a paused tree.
/// </summary>
public abstract class UITweenerObneren : MonoBehaviour
{
	public UITweener.Style style = UITweener.Style.Once;
	public float duration = 1f;

	float m_Factor = 0f;
	float m_Amount = 1000f;
	float m_Duration = 0f;

	/// <summary>
	/// Change of the factor per second: 1 / duration, negative while playing backwards.
	/// </summary>
	public float amountPerDelta
	{
		get
		{
			// Recomputed when duration changes, keeping the direction.
			if (m_Duration != duration)
			{
				m_Duration = duration;
				m_Amount = Mathf.Abs((duration > 0f) ? 1f / duration : 1000f) * ((m_Amount < 0f) ? -1f : 1f);
			}
			return m_Amount;
		}
	}

	public float tweenFactor { get { return m_Factor; } }

	void Update ()
	{
		m_Factor += amountPerDelta * Time.deltaTime;

		if (style != UITweener.Style.Once)
		{
			// Wraps back into 0..1, e.g. 1.2 becomes 0.2.
			if (m_Factor > 1f || m_Factor < 0f) m_Factor -= Mathf.Floor(m_Factor);
			OnUpdate(m_Factor, false);
		}
		else if (m_Factor > 1f || m_Factor < 0f)
		{
			m_Factor = Mathf.Clamp01(m_Factor);
			OnUpdate(m_Factor, true);
			enabled = false;
		}
		else
		{
			OnUpdate(m_Factor, false);
		}
	}

	/// <summary>
	/// Plays forwards or backwards from the current factor.
	/// </summary>
	public void Play (bool forward)
	{
		m_Amount = Mathf.Abs(amountPerDelta);
		if (!forward) m_Amount = -m_Amount;
		enabled = true;
	}

	/// <summary>
	/// Back to the start of the current direction.
	/// </summary>
	public void Reset ()
	{
		m_Factor = (amountPerDelta < 0f) ? 1f : 0f;
	}

	/// <summary>
	/// Puts the tween at the given seconds from its start, e.g. 0.5 of a 2 second tween is factor
	/// 0.25.
	/// </summary>
	public void SetTime (float time)
	{
		m_Factor = (duration > 0f) ? Mathf.Clamp01(time / duration) : 1f;
	}

	abstract protected void OnUpdate (float factor, bool isFinished);
}
