/*
 * EffectBase pauses and resumes the ParticleSystem on its own GameObject to match PauseManager,
 * and by default destroys the object once the particle time reaches its duration. GetEffect adds
 * following: on each frame that is not paused, it moves to 2 units above the "pot_remover" object.
 * Subclasses must call the base Awake and Update, since the particle lookup and the pause handling
 * live there.
 */
using UnityEngine;

/// <summary>
/// エフェクトの共通項目.
/// </summary>
public class EffectBase : MonoBehaviour {
	
	//=========================================================================
	// private 変数
	//=========================================================================
	private bool					m_IsEndDestroy;				// 終了して勝手に消えるかフラグ.
	/// <summary>
	/// Bits removed from the pause mask in Update; 0 means no pause type is ignored.
	/// </summary>
	private int						m_PauseIgnore;				// 一時停止を無効にするもの.
	/// <summary>
	/// Looked up once in Awake; Update uses it without a null check, so the object needs a
	/// ParticleSystem.
	/// </summary>
	private ParticleSystem			m_Particle;					// パーティクルの再生状態を見る為のものです.
	
	//=========================================================================
	// MonoBehaviour メソッド.
	//=========================================================================
	/// <summary>Awake.</summary>
	protected virtual void Awake() {
		m_IsEndDestroy	= true;
		m_PauseIgnore	= 0;
		m_Particle		= gameObject.GetComponent<ParticleSystem>();
	}

	/// <summary>Start.</summary>
	protected virtual void Start() {
	}

	/// <summary>Update.</summary>
	protected virtual void Update() {
		// Clears the ignored bits from 1022; for example, an ignore value of 2 gives 1022 & ~2 =
		// 1020.
		int pause_type = 1022 & (~(m_PauseIgnore));
		
		// 一時停止しているか.
		if ( PauseManager.IsPause(pause_type) ) {
			// 一時停止.
			if ( (
					( m_Particle.isPlaying ) &&
					( m_Particle.time < m_Particle.duration ) &&
					( m_IsEndDestroy )
				) || (
					( m_Particle.isPlaying ) &&
					( !m_IsEndDestroy )
				)
			)
			{
				// With auto-destroy on, only a system still short of its duration is paused; with
				// it off, any playing system is paused.
				m_Particle.Pause();
			}
		} else {
			// 通常.
			if ( (
					( !m_Particle.isPlaying ) &&
					( m_Particle.time < m_Particle.duration ) &&
					( m_IsEndDestroy )
				) || (
					( !m_Particle.isPlaying ) &&
					( !m_IsEndDestroy )
				)
			)
			{
				// Resumes under the same rules, so a finished system with auto-destroy on is not
				// restarted.
				m_Particle.Play();
			}
		}

		// 存在チェック.
		if ( ( m_Particle.time >= m_Particle.duration ) && ( m_IsEndDestroy ) ) {
			// Once time reaches duration with auto-destroy on, the object is destroyed in that
			// frame.
			Destroy( gameObject );
		}
	}
	/// <summary>
	/// 終了後に削除するか.
	/// </summary>
	/// <param name="destroy">終了後に削除するかtrue.</param>
	public void SetEndDestroy(bool destroy) {
		// Pass false to keep the object alive and looping between pauses instead of destroying it
		// at the end.
		m_IsEndDestroy = destroy;
	}

	/// <summary>
	/// 一時停止の無視をするか.
	/// </summary>
	/// <param name="ignore">一時停止の無視.</param>
	public void SetPauseIgnore(int ignore) {
		// A bit mask; each set bit is removed from the pause types this effect reacts to.
		m_PauseIgnore = ignore;
	}
}


/// <summary>
/// ゲットエフェクト.
/// </summary>
public class GetEffect : EffectBase {
	//=========================================================================
	// private 変数
	//=========================================================================
	bool					m_IsFollowPot;		// ポットを追従するかフラグ.
	/// <summary>
	/// Found once in Awake; "pot_remover" must be active then, or Update will throw while
	/// following.
	/// </summary>
	GameObject				m_PotRemover;

	protected override void Awake() {
		base.Awake();

		m_IsFollowPot = true;
		m_PotRemover = GameObject.Find( "pot_remover" );
	}

	protected override void Start() {
		base.Start();
	}
	
	protected override void Update() {
		base.Update();

		// Uses the full 1022 mask, so SetPauseIgnore does not affect following.
		if ( PauseManager.IsPause(1022) ) {
			return;
		}
		
		// ポットに追従するか.
		if ( m_IsFollowPot ) {
			Vector3 pos = m_PotRemover.transform.position;
			// Keeps the effect 2 units above the pot on each frame.
			pos.y += 2.0f;
			transform.position = pos;
		}
	}

	/// <summary>
	/// 追従するか.
	/// </summary>
	/// <param name="follow">追従するフラグ.</param>
	public void SetFollowPot(bool follow) {
		// Pass false to leave the effect where it is.
		m_IsFollowPot = follow;
	}
}
