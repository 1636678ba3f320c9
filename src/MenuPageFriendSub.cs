using UnityEngine;

/** 
 * フレンド画面のサブ
 */
public class MenuPageFriendSub : MenuPageBase
{
	// コンストラクタ
	public MenuPageFriendSub ()
	{
		
	}
	
	// ステートの初期化処理
	public virtual void InitStateSub()
	{
	}
	
	// ステートの終了処理
	public virtual void ExitStateSub()
	{
	}
	
	// ステートの更新処理
	public virtual void UpdateSub ()
	{
	}
}
