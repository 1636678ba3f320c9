/*
 * On Start, searches every descendant of the scene object named Panel for a UISprite using the
 * atlas set on this component and logs whether one was found.
 */
using UnityEngine;
/// <summary>
/// 登録されているAtlasやTextureが何処にあるのかを調べるスクリプト
/// </summary>
public class SearchObject : MonoBehaviour {

	public UIAtlas atlas;		// 調べるAtlas

	//=============================
	// ※Atlasの検索
	//-----------------------------

	void Start () {

		Transform parentTrans = GameObject.Find("Panel").transform;
		bool ret = _SearchAtlas( parentTrans );
		Debug.Log( ret );
	}

	//=============================
	// ※Atlasを探す関数
	//-----------------------------
	bool _SearchAtlas( Transform parent ){

		int childCount = parent.childCount;

		for( int i=0; i<childCount; ++i ){
			// 子供がいるかの確認
			int childs = parent.GetChild(i).childCount;
			
			// いる場合は掘り下げる
			if( 0 < childs ){
				// The search is depth-first: a child's subtree is searched before the child
				// itself, and the first match stops the whole search. The Panel object itself is
				// never checked.
				if( _SearchAtlas( parent.GetChild(i) ) == true ){
					return true;
				}
			}
			{
				// 子の有無にかかわらずAtlas比較
				UISprite sprite = parent.GetChild(i).GetComponent<UISprite>();
				if( sprite != null && sprite.atlas == atlas ){
					// 設定されていたらTrue
					return true;
				}
			}
		}

		// 終了
		return false;
	}

	// ===============================================================
	// ※フレーム毎の処理
	// ---------------------------------------------------------------
	void Update () {
		
	}
}
