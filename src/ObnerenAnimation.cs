/*
 * Treats a GameObject, and optionally all its descendants, as one animation unit covering legacy
 * Animation, TweenPosition, TweenColor, their Obneren variants and UISpriteAnimation. The private
 * _…Internal methods walk the transform tree recursively. The public Own variants start the walk
 * at this object, and the others start it at a given transform. Update follows the global pause
 * from PauseManager, and once the whole tree counts as stopped it disables or destroys this object
 * according to the stop type. Pausing sets animation speeds to zero and disables tweens and sprite
 * animations, recording them in m_PausedBehaviours for the resume.
 */
using UnityEngine;
using System.Collections.Generic;

//==============================================================
/** @brief	アニメーションをコード化しやすい対象を追加 */
//==============================================================
public class ObnerenAnimation : MonoBehaviour {

    //=============================================
    // Inner Class
    //=============================================

    public enum EStopType
    {
        /// <summary>
        /// NONE matches no case in Update's switch, so the object is left as it is when its
        /// animations end.
        /// </summary>
        eTYPE_NONE = -1,
		eTYPE_DISABLE = 0,
		eTYPE_DESTROY,
		eTYPE_NUM,
	};



    //=============================================
    // Translation Method
    //=============================================

    float m_Time;
    /// <summary>
    /// Awake sets this to DISABLE; SetOwnDestroy and SetStopType change it.
    /// </summary>
    EStopType m_StopType;
    /// <summary>
    /// True while paused by either route. While it is set, Update skips the stop check, and
    /// _IsStopInternal treats tweens and sprite animations as not running.
    /// </summary>
    bool m_Pause;
    int m_PauseType;
    bool m_StopIgnoreLoop;
    bool m_PauseChild;
    /// <summary>
    /// Set only for a pause that came from PauseManager. Only that kind of pause is lifted
    /// automatically when the global pause ends.
    /// </summary>
    bool m_PauseByGlobal;
    /// <summary>
    /// A single list serves the whole tree walk, because one pause call covers every descendant.
    /// </summary>
    List<Behaviour> m_PausedBehaviours = new List<Behaviour>();

    /// <summary>
    /// Set to the start offset by Play and PlayOwn, then advanced by each Update that is not
    /// returned early by the global pause.
    /// </summary>
    public float time
    {
        get { return m_Time; }
    }
    public int pauseType
    {
        get { return m_PauseType; }
        set { m_PauseType = value; }
    }
    public bool stopIgnoreLoop
    {
        get { return m_StopIgnoreLoop; }
        set { m_StopIgnoreLoop = value; }
    }
    public bool pauseChild
    {
        get { return m_PauseChild; }
        set { m_PauseChild = value; }
    }
    
    void Awake()
    {
		m_Time = 0.0f;
		m_StopType = EStopType.eTYPE_DISABLE;
		m_Pause = false;
		m_PauseType = 1022;
		// By default the end check skips looping content and includes the children, and global
		// pauses reach the children too.
		m_StopIgnoreLoop = true;
		m_PauseChild = true;
    }
    
    void Update()
	{	
		//	ポーズ
		if( PauseManager.IsPause( m_PauseType ) )
		{
			if( m_Pause == false )
			{
				PauseOwn( true, m_PauseChild );
				m_Pause = true;
				m_PauseByGlobal = true;
			}
			return;
		}
		else 
		{
			// A pause started through Pause has the global flag cleared, so it survives the end of
			// a global pause.
			if( m_Pause == true && m_PauseByGlobal == true )
			{
                PauseOwn( false, m_PauseChild );
				m_Pause = false;
				m_PauseByGlobal = false;
			}
		}

		// This check runs on every unpaused frame. With the default ignoreLoop, a tree whose
		// content all loops counts as stopped straight away.
		if ( m_Pause == false && IsStopOwn ( true, m_StopIgnoreLoop ) )

		{
			switch( m_StopType )
			{
			case EStopType.eTYPE_DISABLE:
				if( name.CompareTo( "fx_boss_skl_temptation" ) == 0 )
				{
					Debug.LogWarning( "StopIgnoreLoop:" + m_StopIgnoreLoop + " Time:" + Time.time );
				}
				// Once the object is inactive its Update no longer runs, so the check does not
				// repeat until the object is activated again.
				gameObject.SetActive( false );
				break;
			case EStopType.eTYPE_DESTROY:
				Destroy( gameObject );

				break;
			}
		}
		m_Time += Time.deltaTime;
    }

	//	オブジェクト自身
	public void PlayOwn( bool isActionChild = true, float time = 0.0f )
	{
		_PlayInternal( transform, isActionChild, time );
		m_Time = time;
	}
	public void StopOwn( bool isActionChild = true )
	{
		_StopInternal( transform, isActionChild );
	}
	public void PauseOwn( bool pause, bool isActionChild = true )
	{
		_PauseInternal( pause, transform, isActionChild );
	}
	public bool IsStopOwn( bool isActionChild = true , bool ignoreLoop = false)
	{
		return _IsStopInternal( transform, isActionChild ,ignoreLoop);
    }
	
	//	指定オブジェクトから始める
	public void Play( Transform _transform, bool isActionChild = true, float time = 0.0f )
	{
		_PlayInternal( _transform, isActionChild, time);
		m_Time = time;
	}
	public void Stop( Transform _transform, bool isActionChild = true )
	{
		_StopInternal( _transform, isActionChild );
	}
	public void Pause( bool pause, Transform _transform, bool isActionChild = true  )
	{
		// Unlike PauseOwn, which only forwards the call, this records the state and clears the
		// global flag. Update will therefore not resume it, and the caller must call it again with
		// false.
		m_Pause = pause;
		m_PauseByGlobal = false;
		_PauseInternal( pause, _transform, isActionChild );
	}
	public bool IsStop( Transform _transform, bool isActionChild = true ,bool ignoreLoop = false)
	{
		return _IsStopInternal( _transform, isActionChild ,ignoreLoop);
	}
	public void SetOwnDestroy()
	{
		m_StopType = EStopType.eTYPE_DESTROY;
	}
	public void SetStopType( EStopType stopType )
	{
		m_StopType = stopType;
	}

	private void _PauseBehaviour( Behaviour behaviour )
	{
		// Only components that are enabled get disabled and recorded. A component that was already
		// off before the pause stays off after resume, and pausing twice adds no duplicate.
		if( behaviour.enabled == true )
		{
			behaviour.enabled = false;
			m_PausedBehaviours.Add( behaviour );
		}
	}
	private void _ResumeBehaviour( Behaviour behaviour )
	{
		if( m_PausedBehaviours.Remove( behaviour ) )
		{
			behaviour.enabled = true;
		}
	}


    /// <summary>
	/// アニメーションの再生
	/// </summary>
	/// <param name="isActionChild">trueは子供も再生</param>
	private void _PlayInternal( Transform _transform, bool isActionChild, float time = 0.0f )
	{
		Animation _animation = _transform.GetComponent<Animation> ();
		TweenPosition _tweenPos = _transform.GetComponent<TweenPosition> ();
		TweenColor _tweenColor = _transform.GetComponent<TweenColor> ();
		TweenPositionObneren[] _tweenPosesObneren = _transform.GetComponents< TweenPositionObneren >( );
		TweenColorObneren[] _tweenColorsObneren = _transform.GetComponents< TweenColorObneren >( );
        
		if( null != _animation )
		{
			foreach ( AnimationState state in _animation )
			{
				// Every clip state is rewound to the same offset before Play. For example, a time
				// of 0.3 starts all clips 0.3 s in.
				state.time = time;
			}
			_animation.enabled = true;
			_animation.Play();
		}
		if( null != _tweenPos )
		{
			// TweenPosition and TweenColor restart from their beginning and ignore the offset.
			// Only the Obneren tweens take the offset, through SetTime.
			_tweenPos.Reset ();
			_tweenPos.Play( true );
		}
		if( null != _tweenColor )
		{
			_tweenColor.enabled = true;
			_tweenColor.Reset ();
			_tweenColor.Play( true );
		}
		if( null != _tweenPosesObneren ) 
		{
			for( int i=0; i<_tweenPosesObneren.Length; i++ )
			{
				// Only enabled Obneren tweens are restarted. Ones left disabled, for example by a
				// stop, stay off.
				if( _tweenPosesObneren[i].enabled == true )
				{
					_tweenPosesObneren[i].SetTime( time );
					_tweenPosesObneren[i].Play( true );
				}
			}
		}
		if( null != _tweenColorsObneren ) 
		{
			for( int i=0; i<_tweenColorsObneren.Length; i++ )
			{
				if( _tweenColorsObneren[i].enabled == true )
				{
					_tweenColorsObneren[i].SetTime( time );
					_tweenColorsObneren[i].Play( true );
				}
			}
		}


		//　子供も実行するか
		if( isActionChild )
		{
			//　子供のゲームオブジェクトを実行	
			for( int i = 0; i < _transform.childCount; i++ )
			{
				// Children receive the same flag and offset, so the whole subtree is played.
				_PlayInternal( _transform.GetChild(i), isActionChild, time );
			}
		}
	}

	/// <summary>
	/// アニメーションの停止
	/// </summary>
	/// <param name="isActionChild">trueは子供も停止</param>
	private void _StopInternal( Transform _transform, bool isActionChild )
	{
		//　animationがあれば停止させる
		Animation _animation = _transform.GetComponent<Animation> ();
		TweenPosition _tweenPos = _transform.GetComponent<TweenPosition> ();
		TweenColor _tweenColor = _transform.GetComponent<TweenColor> ();
		TweenPositionObneren[] _tweenPosesObneren = _transform.GetComponents< TweenPositionObneren >( );
		TweenColorObneren[] _tweenColorsObneren = _transform.GetComponents< TweenColorObneren >( );
        UISpriteAnimation _uiSpriteAnimation = _transform.GetComponent<UISpriteAnimation>();


		if( null != _animation )
		{
			_animation.enabled = false;
		}
		// Tweens and sprite animations are only disabled here, so they keep the state they were
		// in.
		if( null != _tweenPos )
		{
			_tweenPos.enabled = false;
		}
		if( null != _tweenColor )
		{
			_tweenColor.enabled = false;
		}
		if( null != _tweenPosesObneren ) 
		{
			for( int i=0; i<_tweenPosesObneren.Length; i++ )
			{
				_tweenPosesObneren[i].enabled = false;
			}
		}
		if( null != _tweenColorsObneren ) 
		{
			for( int i=0; i<_tweenColorsObneren.Length; i++ )
			{
				_tweenColorsObneren[i].enabled = false;
			}
		}

        if (_uiSpriteAnimation != null)
        {
            _uiSpriteAnimation.enabled = false;
        }


		//　子供も実行するか
		if( isActionChild )
		{
			//　子供のゲームオブジェクトを実行	
			for( int i = 0; i < _transform.childCount; i++ )
			{
				// The recursion reaches every descendant, whether or not it is active.
				_StopInternal( _transform.GetChild(i), isActionChild );
			}
		}
	}

	/// <summary>
	/// アニメーションの一時停止
	/// </summary>
	/// <param name="isActionChild">trueは子供も一時停止</param>
	private void _PauseInternal( bool pause, Transform _transform, bool isActionChild = true  )
	{
		//　animationがあれば停止させる
		Animation _animation = _transform.GetComponent<Animation> ();
		TweenPosition _tweenPos = _transform.GetComponent<TweenPosition> ();
		TweenColor _tweenColor = _transform.GetComponent<TweenColor> ();
		TweenPositionObneren[] _tweenPosesObneren = _transform.GetComponents< TweenPositionObneren >( );
		TweenColorObneren[] _tweenColorsObneren = _transform.GetComponents< TweenColorObneren >( );
        UISpriteAnimation _uiSpriteAnimation = _transform.GetComponent<UISpriteAnimation>();

		// Only enabled animation states are touched. Pausing sets their speed to 0, and resuming
		// sets it to 1 rather than to any earlier speed.
		if( pause == true )
		{
			if( null != _animation )
			{
				foreach( AnimationState state in _animation )
				{
					if ( state.enabled == true )
					{
						state.speed = 0.0f;
					}
				}
			}
			if( null != _tweenPos )
			{
				_PauseBehaviour( _tweenPos );
			}
			if( null != _tweenColor )
			{
				_PauseBehaviour( _tweenColor );
			}
			if( null != _tweenPosesObneren ) 
			{
				for( int i=0; i<_tweenPosesObneren.Length; i++ )
				{
					_PauseBehaviour( _tweenPosesObneren[i] );
				}
			}
			if( null != _tweenColorsObneren ) 
			{
				for( int i=0; i<_tweenColorsObneren.Length; i++ )
				{
					_PauseBehaviour( _tweenColorsObneren[i] );
				}
			}
            if (_uiSpriteAnimation != null)
            {
                _PauseBehaviour( _uiSpriteAnimation );
            }

		}
		else
		{
			if( null != _animation )
			{
				foreach( AnimationState state in _animation )
				{
					if (state.enabled == true)
					{
						state.speed = 1.0f;
					}
				}
			}
			if( null != _tweenPos )
			{
				_ResumeBehaviour( _tweenPos );
			}
			if( null != _tweenColor )
			{
				_ResumeBehaviour( _tweenColor );
			}
			if( null != _tweenPosesObneren ) 
			{
				for( int i=0; i<_tweenPosesObneren.Length; i++ )
				{
					// Resume enables only the tweens that the pause disabled.
					_ResumeBehaviour( _tweenPosesObneren[i] );
				}
			}
			if( null != _tweenColorsObneren ) 
			{
				for( int i=0; i<_tweenColorsObneren.Length; i++ )
				{
					_ResumeBehaviour( _tweenColorsObneren[i] );
				}
			}
            if (_uiSpriteAnimation != null)
            {
                _ResumeBehaviour( _uiSpriteAnimation );
            }

		}
		//　子供も実行するか
		if( isActionChild )
		{
			//　子供のゲームオブジェクトを実行	
			for( int i = 0; i < _transform.childCount; i++ )
			{
				// Children are paused or resumed with the same flag, and they share
				// m_PausedBehaviours with this node.
				_PauseInternal( pause, _transform.GetChild(i), isActionChild );
			}
		}
	}
	/// <summary>
	/// アニメーションが停止したかどうか
	/// </summary>
	/// <param name="isActionChild">trueは子供も判定</param>
	private bool _IsStopInternal( Transform _transform, bool isActionChild, bool ignoreLoop)
	{
		bool ret = true;

		Animation _animation = _transform.GetComponent<Animation> ();
		TweenPosition _tweenPos = _transform.GetComponent<TweenPosition> ();
		TweenColor _tweenColor = _transform.GetComponent<TweenColor> ();
		TweenPositionObneren[] _tweenPosesObneren = _transform.GetComponents< TweenPositionObneren >( );
		TweenColorObneren[] _tweenColorsObneren = _transform.GetComponents< TweenColorObneren >( );
		UISpriteAnimation _uiSpriteAnimation = _transform.GetComponent<UISpriteAnimation>();

		//	ゲームオブジェクトが表示されているとき
		if( _transform.gameObject.activeInHierarchy )
		{
			if( null != _animation )
			{
                // With ignoreLoop, only Once, Default or missing default clips can block; looping clips
                // never keep the tree from stopping. The clip is read only when ignoreLoop is true.
                if (!ignoreLoop || _animation.clip == null || _animation.clip.wrapMode == WrapMode.Once || _animation.clip.wrapMode == WrapMode.Default)
                {
                    // A clip counts as running while Animation.isPlaying is true, or while any
                    // enabled state with a clip has a time below its length.
                    if (_animation.isPlaying == true)
                    {
                        return false;
                    }

                    foreach (AnimationState state in _animation)
                    {
                        if (state.clip != null && state.enabled && state.time < state.length)
                        {
                            return false;
                        }
                    }
                }
			}
			if( null != _tweenPos )
			{
				// A tween's end depends on its direction: with a positive amountPerDelta it is
				// done at factor 1, otherwise at 0. For example, a reversed tween at factor 0.4
				// still counts as running.
				if ( !ignoreLoop || _tweenPos.style == UITweener.Style.Once )
				{
					// A disabled tween, or any tween while m_Pause is set, counts as finished.
					if ( m_Pause == false && _tweenPos.enabled == true  )
					{
						if( _tweenPos.amountPerDelta > 0f )
						{
							if( _tweenPos.tweenFactor < 1f )
							{
								return false;
							}
						}
						else
						{
							if( _tweenPos.tweenFactor > 0f )
							{
								return false;
							}
						}
					}
				}
			}
			if( null != _tweenColor )
			{
				if( !ignoreLoop || _tweenColor.style == UITweener.Style.Once )
				{
					if ( m_Pause == false && _tweenColor.enabled == true  )
					{
						if( _tweenColor.amountPerDelta > 0f )
						{
							if( _tweenColor.tweenFactor < 1f )
							{
								return false;
							}
						}
						else
						{
							if( _tweenColor.tweenFactor > 0f )
							{
								return false;
							}
						}
					}
				}
			}
			if( null != _tweenPosesObneren ) 
			{
				for( int i=0; i<_tweenPosesObneren.Length; i++ )
				{
					if( !ignoreLoop || _tweenPosesObneren[i].style == UITweener.Style.Once )
					{
						if ( m_Pause == false && _tweenPosesObneren[i].enabled == true )
						{
							if( _tweenPosesObneren[i].amountPerDelta > 0f )
							{
								if( _tweenPosesObneren[i].tweenFactor < 1f )
								{
									return false;
								}
							}
							else
							{
								if( _tweenPosesObneren[i].tweenFactor > 0f )
								{
									return false;
								}
							}
						}
					}
				}
			}
			if( null != _tweenColorsObneren ) 
			{
				for( int i=0; i<_tweenColorsObneren.Length; i++ )
				{
					if( !ignoreLoop || _tweenColorsObneren[i].style == UITweener.Style.Once )
					{
						if ( m_Pause == false && _tweenColorsObneren[i].enabled == true  )
						{
							if( _tweenColorsObneren[i].amountPerDelta > 0f )
							{
								if( _tweenColorsObneren[i].tweenFactor < 1f )
								{
									return false;
								}
							}
							else
							{
								if( _tweenColorsObneren[i].tweenFactor > 0f )
								{
									return false;
								}
							}
						}
					}
				}
			}
			if( null != _uiSpriteAnimation )
			{
				// With ignoreLoop, looping sprite animations are skipped. Otherwise one counts as
				// running while it is enabled and playing.
				if( !ignoreLoop || _uiSpriteAnimation.loop == false )
				{
					if ( m_Pause == false && _uiSpriteAnimation.enabled == true && _uiSpriteAnimation.isPlaying)
					{
						return false;
					}
				}
			}
		}

		//　子供も実行するか
		if( isActionChild )
		{
			//　子供のゲームオブジェクトを実行	
			for( int i = 0; i < _transform.childCount; i++ )
			{
				// The first running descendant ends the walk with false. With no children, or when
				// every child reports stopped, the result is true.
				ret = _IsStopInternal( _transform.GetChild(i), isActionChild, ignoreLoop );
				if ( ret == false  )
				{
					return false;
				}
			}
		}
		return ret;
	}
}
