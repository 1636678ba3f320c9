/*
 * Base component for sound objects. On Start it moves itself under sound_root's bgm_root or
 * se_root group. On each Update it handles pause and resume, removes itself when a non-looping
 * clip ends or the scene changes, runs linear fade-in and fade-out, ducks while a named other
 * sound exists, and applies the player's BGM or SE mute setting. Both fades share one countdown,
 * m_FadeTime, so starting one fade cancels the other. Sounds find each other only by scanning
 * sound_root's groups by name, and OnDestroy tells ducked sounds to fade back in.
 */
using UnityEngine;

public class SoundBase : MonoBehaviour {
	//----------------------------------------------------------
	// メンバ
	//----------------------------------------------------------
	// Inspectorから編集可能なフィールド
	public float    fadeInTime;                 // フェードインの時間
	public float    fadeInStartVolume;          // フェードイン開始時の音量
	public float    fadeInEndVolume;            // フェードイン終了時の音量

	public float    fadeOutTime;                // フェードアウトの時間
	public float    fadeOutStartVolume;         // フェードアウト開始時の音量
	public float    fadeOutEndVolume;           // フェードアウト終了時の音量

	public GameObject duckingSe;                // このサウンドが再生されている間、音量比を少し下げるサウンドSE
	public bool priorityFirstCome;              // 先に再生されているサウンドがあれば再生しない
	public bool priorityLastCome;               // 先に再生されているサウンドを停止して再生する
	public bool bgmFlag;                        // sound_rootの階層指定

	public bool pauseActive;					// ポーズ状態を適用するか

	private AudioSource m_AudioSource;          // AudioSource

	private Transform m_SoundRoot;              // sound_root
	private string m_AwakeSceneName;            // awake()時のシーン名

	private bool m_FadeInStart; 	            // フェードイン開始フラグ
	private bool m_FadeOutStart;                // フェードアウト開始フラグ
	/// <summary>
	/// Counts down from fadeInTime or fadeOutTime, and Update divides it by that same duration to
	/// get the fade ratio.
	/// </summary>
	private float m_FadeTime;                   // フェードの残り時間

	private bool m_IsSceneChangeDetroy;         // シーン遷移で削除
	private bool m_IsFadeOutDestroy;            // フェードアウト後に削除
	private bool m_IsEndDestroy;                // サウンド終了後に削除

	//ポーズ状態を判定するフラグを無視したい場合、無視したいフラグのビットを立てる
	private int m_PauseIgnore;

	private bool m_IsPauseStopped;              // ポーズで一時停止したか
	private bool m_WasPlaying;                  // 前フレームで再生中だったか

    //----------------------------------------------------------
    // プロパティ
    //----------------------------------------------------------
	// AudioSource
	public AudioSource audioSource {
		get {return m_AudioSource;}
	}

	// フェードの残り時間
	public float fadeTime {
		get {return this.m_FadeTime;}
	}

	// シーン遷移時に削除するか
	public bool isSceneChangeDestroy {
		get {return this.m_IsSceneChangeDetroy;}
		set {this.m_IsSceneChangeDetroy = value;}
	}
	public bool isFadeInStart {
		get {return this.m_FadeInStart;}
	}

	public bool isFadeOutStart {
		get {return this.m_FadeOutStart;}
	}

	// サウンド終了後に削除するか
	public bool isEndDestroy {
		get {return this.m_IsEndDestroy;}
		set {this.m_IsEndDestroy = value;}
	}

	//----------------------------------------------------------
	// Unity コールバック
	//----------------------------------------------------------
	protected virtual void Awake()
	{
		m_AudioSource = this.GetComponent<AudioSource>();

		m_SoundRoot = null;
		m_AwakeSceneName = Application.loadedLevelName;

		m_FadeInStart = false;
		m_FadeOutStart = false;
		m_FadeTime = 0.0f;

		// By default a sound is destroyed when the scene changes and when its clip finishes,
		// unless a caller clears these through the properties.
		m_IsSceneChangeDetroy = true;
		m_IsFadeOutDestroy = false;
		m_IsEndDestroy = true;
		
		m_PauseIgnore = 0;

		// Running Mute here makes a sound silenced by the player's settings quiet from its first
		// frame; Update repeats it so a settings change takes effect on later frames.
		Mute();

		// フェードイン時間が設定されていればフェードイン開始
		if( fadeInTime > 0.0f ){
			this.FadeInStart();
		}
	}

	protected virtual void Start()
	{
		// sound_root以下に配置
		GameObject   root = GameObject.Find("sound_root");
		// Start requires a sound_root object with bgm_root and se_root children.
		this.m_SoundRoot  = root.transform;
		if(bgmFlag)
		{
			transform.parent = m_SoundRoot.FindChild("bgm_root");
		}
		else
		{
			transform.parent = m_SoundRoot.FindChild("se_root");
		}
		// AudioClipが設定されていないなら中止
		if( m_AudioSource.clip == null ){
			Destroy( this.gameObject );
			return;
		}

		// 先に再生されているサウンドがあったら再生しない
		if( this.priorityFirstCome ){
			// A match is a sibling in any group with this object's name or that name plus Clone.
			// The first match destroys this new sound and keeps the older one.
			string name  = this.name + "Clone";

			for(int i=0; i<this.m_SoundRoot.childCount; ++i){
				Transform trans = m_SoundRoot.GetChild( i );

				for(int j=0; j<trans.childCount; ++j){
					if( trans.GetChild(j) != this.transform &&
						(trans.GetChild(j).name == this.name || 
						trans.GetChild(j).name == name)
					){
						// This object is already a child of a group, so it is skipped in the
						// search.
						Destroy(this.gameObject);
						return;
					}
				}
			}
		}

		// 先に再生されているサウンドがあったら停止する
		if( this.priorityLastCome ){
			// Here every match is destroyed instead and the new sound keeps playing, so the latest
			// request wins.
			string name  = this.name + "Clone";

			for(int i=0; i<this.m_SoundRoot.childCount; ++i){
				Transform trans = m_SoundRoot.GetChild( i );

				for(int j=0; j<trans.childCount; ++j){
					if( trans.GetChild(j) != this.transform &&
						(trans.GetChild(j).name == this.name || 
						trans.GetChild(j).name == name)
					){
						// As in the first-come check, this object is already under a group, so it
						// is skipped.
						Destroy( trans.GetChild(j).gameObject );
					}
				}
			}
		}
	}

	protected virtual void Update(){
		// ゲーム停止中
		if( this.pauseActive ){
			// Bits set in m_PauseIgnore are cleared from the mask 1022 before it goes to
			// PauseManager; for example, an ignore value of 2 gives 1020.
			int invalid		= 1022 & ~m_PauseIgnore;
			
			// ポーズ中の音声停止と復帰処理
			if( PauseManager.IsPause( invalid )){
				// While paused, the return below also skips end detection, fades, ducking, the
				// scene check and Mute for this frame.
				if( m_AudioSource && m_AudioSource.isPlaying){
					m_AudioSource.Pause();
					m_IsPauseStopped = true;
				}
				return;
			}else{
				if( m_AudioSource && m_IsPauseStopped){
					m_IsPauseStopped = false;
					// Only a sound paused here is resumed, so a finished or stopped clip stays
					// stopped.
					if( !m_AudioSource.isPlaying ){
						m_AudioSource.Play();
					}
				}
			}
		}

		// ループ再生しない場合、サウンドを終了したら自動削除するならサウンド再生終了後に削除
		if(m_AudioSource && !m_AudioSource.loop && m_IsEndDestroy && m_AudioSource.clip != null && (m_AudioSource.time >= m_AudioSource.clip.length || (m_WasPlaying && !m_AudioSource.isPlaying && m_AudioSource.time == 0.0f))){
			Destroy( this.gameObject );
		}
		m_WasPlaying = m_AudioSource && m_AudioSource.isPlaying;

		// フェードイン
		if( this.m_FadeInStart ){
			this.m_FadeTime  -= Time.deltaTime;
			if( this.m_FadeTime < 0.0f ){
				m_AudioSource.volume = this.fadeInEndVolume;
				this.m_FadeInStart = false;
			}
			else{
				// Volume moves linearly from start to end. With fadeInTime 2, start 0 and end 1,
				// after 0.5 s the remaining 1.5 gives rate 0.75 and volume 0.25. A fade time of 0
				// never reaches this division, because the first frame with a positive deltaTime
				// drives m_FadeTime below zero and sets the end volume.
				float rate = this.m_FadeTime / fadeInTime;
				rate = Mathf.Max(0.0f, rate);
				rate = Mathf.Min(rate, 1.0f);

				float n_volume = this.fadeInStartVolume * rate + this.fadeInEndVolume * (1.0f - rate);

				m_AudioSource.volume = n_volume;
			}
		}
		// フェードアウト
		else if( this.m_FadeOutStart ){
			this.m_FadeTime  -= Time.deltaTime;
			if( this.m_FadeTime < 0.0f ){
				m_AudioSource.volume = this.fadeOutEndVolume;
				this.m_FadeOutStart = false;
				// The destroy request from FadeOutStart(true) takes effect only when the fade
				// completes, which is how BgmPlayerPusher removes the outgoing track.
				if( this.m_IsFadeOutDestroy ){
					Destroy( this.gameObject );
				}
			}
			else{
				float rate = this.m_FadeTime / fadeOutTime;
				rate = Mathf.Max(0.0f, rate);
				rate = Mathf.Min(rate, 1.0f);
				
				float n_volume = this.fadeOutStartVolume * rate + this.fadeOutEndVolume * (1.0f - rate);

				m_AudioSource.volume = n_volume;
			}
		}

		// sound_root直下のオブジェクトがduckingオブジェクトなら音量比変更
		if( this.duckingSe ){
			// A duck source is matched by its prefab name or that name plus "(Clone)". OnDestroy
			// matches the same two names.
			string name = this.duckingSe.name + "(Clone)";

			for(int i=0; i<this.m_SoundRoot.childCount; ++i){
				Transform trans = m_SoundRoot.GetChild( i );
				
				for(int j=0; j<trans.childCount; ++j){
					if( trans.GetChild(j).name == this.duckingSe.name || 
						trans.GetChild(j).name == name
			   		){
						// The fade-out starts once as the duck source appears; the volume then
						// stays at fadeOutEndVolume until the duck source's OnDestroy fades it in.
						if( !this.m_FadeOutStart && m_AudioSource.volume != this.fadeOutEndVolume ){
							// FadeOutStart(false) lowers the volume without destroying this sound.
							this.FadeOutStart(false);
						}
						break;
					}
				}
			}
		}

		// シーン遷移で削除するオブジェクトならシーン遷移したら削除
		if( this.m_IsSceneChangeDetroy && Application.loadedLevelName != m_AwakeSceneName){
			Destroy( this.gameObject );
		}
		
		Mute();
	}

	protected virtual void OnDestroy(){
		// sound_root直下に自分の名前がduckingオブジェクトのオブジェクトが存在すればフェードイン開始
		for(int i=0; i<this.m_SoundRoot.childCount; ++i){
			Transform trans = m_SoundRoot.GetChild( i );
						
			for(int j=0; j<trans.childCount; ++j){
				// Every object under the group nodes must carry a SoundBase, since its duckingSe
				// is read without a check.
				SoundBase script = trans.GetChild( j ).GetComponent<SoundBase>();

				if( script.duckingSe ){
					string name = script.duckingSe.name + "(Clone)";
					// Matches when this sound's name is the ducking prefab's name or that name
					// plus (Clone), the same pair Update checks, so each sound ducked by this one
					// fades back in.
					if(script.duckingSe.name == this.name || name == this.name){
						script.FadeInStart();
					}
				}
			}
		}
	}
	//----------------------------------------------------------
	// フェードイン開始
	//---------------------------------------------------------- 
	public void FadeInStart(){
		this.m_FadeInStart  = true;
		this.m_FadeOutStart = false;

		// The volume jumps to the start value at once, and Update then moves it over fadeInTime
		// seconds. Clearing m_FadeOutStart cancels a running fade-out, including its pending
		// destroy.
		m_AudioSource.volume = this.fadeInStartVolume;
		this.m_FadeTime = this.fadeInTime;
	}

	public void FadeOutStart( bool isFadeOutDestroy = false ){
		this.m_FadeInStart  = false;
		this.m_FadeOutStart = true;
		this.m_IsFadeOutDestroy = isFadeOutDestroy;
		
		m_AudioSource.volume = this.fadeOutStartVolume;
		this.m_FadeTime = this.fadeOutTime;
	}
    //----------------------------------------------------------
    // サウンドを再生
    //----------------------------------------------------------
    public void Play()
    {
        if (this.m_AudioSource==null) {
            this.m_AudioSource=GetComponent<AudioSource>();
        }
        // Play rewinds to time 0 before playing. Play and Stop both fetch the AudioSource
        // themselves so they work even if called before Awake has cached it.
        this.m_AudioSource.time=0;
        this.m_AudioSource.Play();
    }

    //----------------------------------------------------------
    // サウンドを停止
    //----------------------------------------------------------
    public void Stop()
    {
        if (this.m_AudioSource==null) {
            this.m_AudioSource=GetComponent<AudioSource>();
        }
        this.m_AudioSource.Stop();
    }


	//----------------------------------------------------------
	// OnOff設定に則り、音量0かONにする
	//----------------------------------------------------------
	public void Mute() {
		// ミュートの状態かどうか
		bool isMute = false;
		// プレイヤー情報
		PlayerData pd = DataManager.Instance().playerData;
		// プレイヤー情報が存在する
		if (pd != null){
			// BGM設定かどうか
			if (this.bgmFlag){
				bool isOn = pd.isBgmOn;
				// ONでない場合、ミュートにする
				if(!isOn) {
					isMute = true;
				}
			}else {
				// SE設定
				bool isOn = pd.isSeOn;
				
				// ONでない場合、ミュートにする
				if(!isOn) {
					isMute = true;
				}
			}
		}
		// ミュート
		this.m_AudioSource.mute = isMute;
	}
}
