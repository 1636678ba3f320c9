/*
 * A tween that moves its transform's localPosition in a straight line between two points, driven
 * by the factor the base tweener supplies. The transform is cached on first access.
 */
using UnityEngine;

/// <summary>
/// Tween the object's position.
/// </summary>

[AddComponentMenu("NGUI/Tween/PositionObneren")]
public class TweenPositionObneren : UITweenerObneren
{
	public Vector3 from;
	public Vector3 to;

	Transform mTrans;

	/// <summary>
	/// Cache the transform.
	/// </summary>

	public Transform cachedTransform
	{
		get
		{
			if (mTrans == null) mTrans = transform;
			return mTrans;
		}
	}
	
	public Vector3 position { get { return cachedTransform.localPosition; } set { cachedTransform.localPosition = value; } }
	override protected void OnUpdate (float factor, bool isFinished)
	{ 
		// Moves in local space. For example, factor 0.5 between (0,0,0) and (10,0,0) gives
		// (5,0,0).
		cachedTransform.localPosition = from * (1f - factor) + to * factor;
	}

    /// <summary>
	/// Tween the value.
	/// </summary>

	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		// Starts a TweenPosition from the current local position to pos over the given duration.
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;
		return comp;
	}
}
