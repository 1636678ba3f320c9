/*
 * Keeps one banner's download URL, its fetched texture and a load state, and puts that texture
 * onto UI sprites or textures. SetUrl clears the texture and state when the URL really changes.
 * LoadTexture marks an already held texture complete, or else starts the Load coroutine on the
 * DataManager instance. Load downloads through WWW with a 10-second limit and then sets the state
 * to complete, whether it succeeded or not. Callers poll IsAbleSetBanner or IsLoadComplete, then
 * call SetBannerImage, and StopLoadTexture cancels a running download unless a texture is held.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 広告情報.
/// </summary>
public class BannerData : InfoData
{
	//-------------------------------------------------------------
	// public 定数.
	//-------------------------------------------------------------
	public const float TIME_OUT		= 10.0f;	// タイムアウト時間.
	
	//-------------------------------------------------------------
	// private 変数.
	//-------------------------------------------------------------
	private string			m_Url;				// URL.
	/// <summary>
	/// Filled by Load from the download, and destroyed and cleared by SetUrl when the URL changes;
	/// IsHoldBanner counts it as usable only when its height is above 16.
	/// </summary>
	private Texture			m_Texture;			// テクスチャ.
	private string			m_SpriteName;		// スプライト名.
	private EBannerState	m_State;			// 状態.
	/// <summary>
	/// Kept after the download ends so IsLoadComplete can report isDone; SetUrl does not clear it,
	/// so it still refers to the last request until Load creates a new one.
	/// </summary>
	private WWW				m_WWW;				// ロード用.
	/// <summary>
	/// Handle from StartCoroutine, used by StopLoadTexture; nothing clears it when Load finishes on
	/// its own.
	/// </summary>
	private Coroutine		m_LoadCoroutine;	// ロード用コルーチン.

	//-------------------------------------------------------------
	// public static メソッド.
	//-------------------------------------------------------------
	/// <summary>
	/// バナー画像の設定を行います.
	/// </summary>
	/// <param name="bannerTrans">バナーのトランスフォーム</param>
	/// <param name="bannerData">バナー情報</param>
	/// <param name="spriteName">スプライト名</param>
	public static void SetBannerImage( Transform bannerTrans, BannerData bannerData, string spriteName )
	{
		// With no transform there is nothing to show or hide, so the banner data is left
		// untouched.
		if ( bannerTrans == null ) {
			return;
		}
		
		// A null sprite name returns before anything changes, while a missing texture below hides
		// the banner.
		if ( spriteName == null ) {
			return;
		}
		// テクスチャがあるかで変更.
		if (bannerData.texture != null)
		{
			// Needs a UISprite on the transform; the texture goes onto the sprite's material
			// through SetTexture(Material), then the sprite name is set.
			UISprite bannerObj = bannerTrans.GetComponent<UISprite>();
			bannerData.SetTexture(bannerObj.material);
			bannerObj.spriteName = spriteName;
			// Turning the object off and on again makes its components run OnDisable and OnEnable
			// after the material and sprite name have changed.
			bannerTrans.gameObject.SetActive(false);
			bannerTrans.gameObject.SetActive(true);
		}
		else
		{
			// With no texture loaded yet, the banner is hidden.
			bannerTrans.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// バナー画像のデフォルトの設定を行います.
	/// </summary>
	/// <param name="bannerTrans">バナーのトランスフォーム</param>
	public static void SetDefaultBannerImage(Transform bannerTrans, bool isLarge = false)
	{
		if ( bannerTrans == null ) {
			return;
		}
		
		UISprite bannerObj = bannerTrans.GetComponent<UISprite>();
		// Loads a fixed loading-banner texture from the asset bundle; the as-cast yields null if
		// the asset is not a Texture.
		Texture tex = LoadAssetBundle.Load("UI/texture/banner/ui_bnr_loading") as Texture;
		bannerObj.mainTexture = tex;
		// isLarge picks the sprite name inside that texture, for example false gives "s1".
		bannerObj.spriteName = isLarge ? "l2" : "s1";
		bannerTrans.gameObject.SetActive(false);
		bannerTrans.gameObject.SetActive(true);
	}

	//-------------------------------------------------------------
	// public メソッド.
	//-------------------------------------------------------------
	/// <summary>
	/// 作成.
	/// </summary>
	public BannerData()
	{
		// Starts in eSTATE_NONE with no URL, so LoadTexture does nothing until a URL is set.
		m_Url			= null;
		m_Texture		= null;
		m_SpriteName	= null;
		m_State			= EBannerState.eSTATE_NONE;
		m_WWW			= null;
	}
	
	//-------------------------------------------------------------
	// Get/Set メソッド.
	//-------------------------------------------------------------
	public string url { get { return m_Url; } set { SetUrl(value); } }
	/// <summary>
	/// This setter replaces the texture without destroying the old one, unlike SetUrl.
	/// </summary>
	public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
	public string spriteName { get { return m_SpriteName; } set { m_SpriteName = value; } }
	/// <summary>
	/// Written from outside as well; while it is eSTATE_SHOW, IsAbleSetBanner returns false.
	/// </summary>
	public EBannerState state { get { return m_State; } set { m_State = value; } }

	//-------------------------------------------------------------
	// public メソッド.
	//-------------------------------------------------------------
	/// <summary>
	/// URLを設定する.
	/// </summary>
	/// <param name="url">新しいURL</param>
	public void SetUrl(string url)
	{
		// URLが正しくなければ処理しない.
		if (url == null) {
			// A null URL is ignored, and the current URL and texture stay.
			return;
		}
		
		// すでに同じURLを持っている場合は初期化しない.
		if (m_Url == url) {
			// Setting the same URL again keeps the loaded texture and state, so no new download is
			// needed.
			return;
		}
		
		// 今のURLを変更.
		m_Url = url;
		
		// テクスチャ削除.
		if (m_Texture != null) {
			// The old texture is destroyed before its reference is dropped, so it belongs to this
			// object.
			Object.Destroy(m_Texture);
			m_Texture = null;
		}
		
		// Back to eSTATE_NONE, so IsAbleSetBanner falls through to IsLoadComplete.
		m_State = EBannerState.eSTATE_NONE;
	}

	/// <summary>
	/// テクスチャを設定する.
	/// </summary>
	/// <param name="material">マテリアル</param>
	public void SetTexture(Material material)
	{
		// テクスチャが無ければ処理しない.
		if (m_Texture == null) {
			return;
		}
		
		// Changing mainTexture on a Material affects everything drawn with that material.
		material.mainTexture = m_Texture;
	}
	
	/// <summary>
	/// テクスチャを設定する.
	/// </summary>
	/// <param name="texture">テクスチャ</param>
	public void SetTexture(UITexture texture)
	{
		// テクスチャが無ければ処理しない.
		if (m_Texture == null) {
			return;
		}
		
		// Overload for widgets that show a single texture directly.
		texture.mainTexture = m_Texture;
	}
	
	/// <summary>
	/// バナーをホールドしているか.
	/// </summary>
	public bool IsHoldBanner()
	{
		// 条件を満たしていたら.
		if (m_Texture != null && m_Url != null && m_Texture.height > 16) {
			// All three must hold; for example a loaded texture 16 pixels tall counts as not held,
			// so LoadTexture downloads again.
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// バナーをセットできる状態か.
	/// </summary>
	public bool IsAbleSetBanner()
	{
		// Decides whether a caller may put this banner on screen.
		switch (m_State)
		{
		case EBannerState.eSTATE_COMPLETE:
			// ロードが終了している.
			return true;
		case EBannerState.eSTATE_SHOW:
			// 表示している.
			return false;
		// Covers eSTATE_NONE and eSTATE_LOAD: true once the WWW request is done, which can be
		// before Load has set eSTATE_COMPLETE.
		default:
			// 上記以外はロードが終了しているか.
			return IsLoadComplete();
		}
	}

	/// <summary>
	/// ロードが終了している.
	/// </summary>
	public bool IsLoadComplete()
	{
		if (m_WWW != null) {
			return m_WWW.isDone;
		}
		// False when no request has been started yet.
		return false;
	}
	
	/// <summary>
	/// テクスチャのロード.
	/// </summary>
	public void LoadTexture()
	{
		// バナーをホールドしていたら状態を更新.
		if (IsHoldBanner()) {
			// A held texture skips the download and goes straight to eSTATE_COMPLETE.
			m_State = EBannerState.eSTATE_COMPLETE;
			return;
		}
		
		// 空なら処理しない.
		if (m_Url == null) {
			return;
		}
		// download処理.
		m_LoadCoroutine = DataManager.Instance().StartCoroutine(Load());
	}
	
	/// <summary>
	/// テクスチャのロード.
	/// </summary>
	public System.Collections.IEnumerator Load()
	{
		// ロード中に変更.
		m_State = EBannerState.eSTATE_LOAD;
		
		// 開始時間取得.
		float startTime = Time.time;
		
		// ロード.
		bool errorFlag = false;
		// The request starts at construction; yielding the WWW pauses the coroutine until it
		// finishes, so the loop below usually sees isDone on its first pass.
		m_WWW = new WWW(m_Url);
		yield return m_WWW;
		
		// Leaves on a missing request, a finished request, or elapsed time at or above TIME_OUT;
		// for example, a start at 3.0 s and a check at 13.0 s gives 10.0 >= 10.0, which counts as
		// an error.
		while (true)
		{
			// データがなくなっていた.
			if (m_WWW == null) {
				errorFlag = true;
				break;
			}
			
			// ロードが終了したか.
			if (m_WWW.isDone) {
				// An empty or null error string means success; any text marks a failure.
				if (string.IsNullOrEmpty(m_WWW.error)) {
				} else {
					// エラー発生.
					errorFlag = true;
				}
				break;
			}
			
			// タイムアウト.
			if (TIME_OUT <= Time.time - startTime) {
				errorFlag = true;
				break;
			}

			yield return m_WWW;
		}
		
		// On failure the texture is null but the state still becomes complete, so IsAbleSetBanner
		// returns true and SetBannerImage then hides the banner.
		if (m_WWW == null || errorFlag) {
			// テクスチャがロードに失敗.
			m_Texture = null;
		}
		else {
			// テクスチャを設定.
			m_Texture = m_WWW.texture;
		}
		
		// ロード後の状態に変更.
		m_State = EBannerState.eSTATE_COMPLETE;
	}

	/// <summary>
	/// ロードを終了する.
	/// </summary>
	public void StopLoadTexture()
	{
		// 状態を変更.
		m_State = EBannerState.eSTATE_NONE;
		
		// バナーをホールドしていたら処理しない.
		if (IsHoldBanner()) {
			// The state is reset before this check, so a held banner ends in eSTATE_NONE without
			// stopping anything.
			return;
		}
		
		// コールチン終了.
		if (m_LoadCoroutine != null) {
			// A coroutine has to be stopped on the same MonoBehaviour that started it, which is
			// the DataManager instance here.
			DataManager.Instance().StopCoroutine(m_LoadCoroutine);
			m_LoadCoroutine = null;
		}
		
		// 状態を解除する.
		AppNetworkManager.Instance().etcetera.HideActiveView();
	}
	
	//-------------------------------------------------------------
	// public Enum.
	//-------------------------------------------------------------
	/// <summary>
	/// バナーの状態.
	/// </summary>
	public enum EBannerState
	{
		/// <summary>
		/// With NONE at -1, the states after it are LOAD 0, COMPLETE 1 and SHOW 2.
		/// </summary>
		eSTATE_NONE = -1,										// なにもしていない.
		eSTATE_LOAD,											// ロード中.
		eSTATE_COMPLETE,										// ロード完了.
		eSTATE_SHOW,											// 表示中.
		
		/// <summary>
		/// Equals 3, the number of states from LOAD on.
		/// </summary>
		eSTATE_NUM
	}
}
