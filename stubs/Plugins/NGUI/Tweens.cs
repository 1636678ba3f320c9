// Stand-in for NGUI (2.x) tweens and sprite animation: UITweener, TweenPosition, TweenColor,
// UISpriteAnimation. Tweens advance by Time.deltaTime over `duration` while enabled.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;

	float mFactor;
	// +1 plays forward, -1 backward.
	float mDirection = 1f;

	// Change of tweenFactor per second; its sign is the direction.
	public float amountPerDelta { get { return (duration > 0f ? 1f / duration : 1000f) * mDirection; } }

	public float tweenFactor { get { return mFactor; } }

	void Update()
	{
		mFactor += amountPerDelta * Time.deltaTime;

		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.FloorToInt(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.FloorToInt(mFactor));
				mDirection = -mDirection;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.FloorToInt(mFactor);
				mDirection = -mDirection;
			}
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp(mFactor, 0f, 1f);
			OnUpdate(mFactor, true);
			enabled = false;
		}
		else
		{
			OnUpdate(mFactor, false);
		}
	}

	// Plays forward (towards 1) or backward (towards 0) from the current factor.
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	// Back to the start of the current direction.
	public void Reset()
	{
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Adds (or reuses) a T on go and starts it forward from 0.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.style = Style.Once;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 position
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		position = from * (1f - factor) + to * factor;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	// The first widget on this object or below it.
	public Color color
	{
		get { UIWidget w = GetComponentInChildren<UIWidget>(); return w != null ? w.color : Color.black; }
		set { UIWidget w = GetComponentInChildren<UIWidget>(); if (w != null) w.color = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		color = from * (1f - factor) + to * factor;
	}
}

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;
	// The frames come from the atlas, which holds none here, so a started animation stays playing.
	public bool isPlaying = true;
}
