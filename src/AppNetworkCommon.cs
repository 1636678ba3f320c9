using UnityEngine;

public class AppNetworkCommon : MonoBehaviour
{
	/// <summary>
	/// The values are used as indexes into PRODUCT_ID_STONES, so their order must match that
	/// array's order.
	/// </summary>
	public enum EProductStoneType{
		ePRODUCT_STONE001	=	0,
		ePRODUCT_STONE006,
		ePRODUCT_STOEN012,
		ePRODUCT_STONE030,
		ePRODUCT_STONE060,
		ePRODUCT_STONE085,
		ePRODUCT_STONE480,
		ePRODUCT_STONE700,
	};
	
	public enum EServerAccessType{
		eSERVER_ACCESS_TYPE_LOCAL				=	0,			// ローカル
		eSERVER_ACCESS_TYPE_DEV_IOS_TRUNK		=	1,			// iOS (開発 - トランク)
		eSERVER_ACCESS_TYPE_DEV_IOS_BRANCH,						// iOS (開発 - ブランチ)
		eSERVER_ACCESS_TYPE_DEV_ANDROID_TRUNK,					// Android (開発 - トランク)
		eSERVER_ACCESS_TYPE_DEV_ANDROID_BRANCH,					// Android (開発 - ブランチ)
		eSERVER_ACCESS_TYPE_STA_IOS_TRUNK,						// iOS (ステージ - トランク)
		eSERVER_ACCESS_TYPE_STA_IOS_BRANCH,						// iOS (ステージ - ブランチ)
		eSERVER_ACCESS_TYPE_STA_ANDROID_TRUNK,					// Android (ステージ - トランク)
		eSERVER_ACCESS_TYPE_STA_ANDROID_BRANCH,					// Android (ステージ - ブランチ)
		eSERVER_ACCESS_TYPE_REAL_IOS,							// iOS (本番)
		eSERVER_ACCESS_TYPE_REAL_ANDROID,						// Android (本番)
		eSERVER_ACCESS_TYPE_REAL_IOS_CRACK,						// 非公認クラック版
		eSERVER_ACCESS_TYPE_MAX,
	};
	
	/// <summary>
	/// Exactly one entry per EProductStoneType value, in the same order; adding a product type
	/// needs a matching id here.
	/// </summary>
	public	static	readonly	string[]	PRODUCT_ID_STONES = new string[8] {
		"com.ralnebex.coinsaga.stone00006",
		"com.ralnebex.coinsaga.stone00030",
		"com.ralnebex.coinsaga.stone00063",
		"com.ralnebex.coinsaga.stone00135",
		"com.ralnebex.coinsaga.stone00279",
		"com.ralnebex.coinsaga.stone00585",
		"com.ralnebex.coinsaga.stone00872",
		"com.ralnebex.coinsaga.stone01687",
	};

	/// <summary>
	/// Indexed by EServerAccessType, sized MAX + 1 so the MAX value itself is a valid index; keep
	/// the entries aligned with the enum order.
	/// </summary>
	public	static	readonly	string[]	SERVER_ACCESS_URL_NAME = new string[ (int)EServerAccessType.eSERVER_ACCESS_TYPE_MAX + 1 ] {
		"",																				// ローカル
		"http://dev-ios-trunk.example/xmlrpc",											// iOS (開発 - トランク)
		"http://192.168.1.230/xmlrpc",													// iOS (開発 - ブランチ)
		"http://dev-android-trunk.example/xmlrpc",										// Android (開発 - トランク)
		"http://dev-android-branch.example/xmlrpc",										// Android (開発 - ブランチ)
		"http://stage-ios-trunk.example/xmlrpc",										// iOS (ステージ - トランク)
		"http://stage-ios-branch.example/xmlrpc",										// iOS (ステージ - ブランチ)
		"http://android-v23.example/xmlrpc",											// Android (ステージ - トランク)
		"http://android.example/xmlrpc",												// Android (ステージ - ブランチ)
		"http://ios-v2.example/xmlrpc",													// iOS (本番)
		"http://android-v23.example/xmlrpc",											// Android (本番)
		"http://ios-v2.example/xmlrpc",													// 非公認クラック版
		"",																				// MAX
	};
	
	public	const	string	WEIBO_DIR					=	"http://assets.example/weibo/";

	public	const	string	NET_GLOBAL_IO_DEV03			=	"192.168.1.220";
	public	const	string	NET_GLOBAL_IP_CDN			=	"192.168.1.220";
	// アセットバンドルダウンロード用のアカウント設定 DJ=ダウンジョイ
	public	const	string	CDN_BASIC_ASSET_ID			=	"<CDN_USER>";
	public	const	string	CDN_BASIC_ASSET_PASS		=	"<CDN_PASSWORD>";
	// version update URL
	public	const	string	VERSION_UP_URL				=	"http://update.example/coinsaga/update/?pf=DOWNJOY";
	// ユーザ設定
	public	const	string	GLOBAL_IP_KEY				=	"global_ip_android";
	/// <summary>
	/// Key for a user setting; changing it means values already saved under the old key are no
	/// longer found.
	/// </summary>
	public	const	string	ASSET_DIR_KEY				=	"asset_bundle_dir_android_210_DJ";	
	
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// The password argument is not passed to Network.Connect.
	/// </summary>
	public static NetworkConnectionError Connection( string networkIP, int portID, string password ){
		return Network.Connect(networkIP, portID);
	}
	
}
