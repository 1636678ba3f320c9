/*
 * Static helpers shared by menu screens. They find a UI object by path and set its label text,
 * swap a UILabel for a system-font label, show or hide objects, and open and close popup dialogs
 * with in and out animations. They also drive and query the pair of color tweens those dialogs
 * use, estimate characters per line, set the footer marquee and split a second count into hours,
 * minutes and seconds. The dialog code treats the first TweenColorObneren on an object as the in
 * tween and the second as the out tween, alongside the scale_in and scale_out clips of
 * Animation-based dialogs.
 */
using UnityEngine;
using System;

public class MenuUtility{
	private const string POPUP_PANEL_NAME = "Panel(POPUP)";	// ポップアップダイアログの親パネル名
	private const string IN_ANIM_POPUP_NAME = "scale_in";	// インアニメーションの再生クリップ名
	private const string OUT_ANIM_POPUP_NAME = "scale_out";	// アウトアニメーションの再生クリップ名

	/// <summary>
	/// GetLineNum divides by this factor, so a smaller value yields a larger character count.
	/// </summary>
	public const float LINE_HEIGHT_SCALE = 0.8f;	// テキストの行間倍率

	/// <summary>
	/// メニューのテキスト設定
	/// </summary>
	/// <param name="filePath">オブジェクト確認ファイルパス</param>
	/// <param name="text">設定表示テキスト</param>
	/// <param name="gameObject"></param>
	public static void SetText( string filePath, string text, GameObject gameObject = null ){

		GameObject gameObj = null;

		// With a parent, filePath is searched only relative to it; without one, GameObject.Find
		// searches the active scene. A missing object, a missing UILabel or null text leaves
		// everything unchanged.
		if( gameObject != null ){
			Transform transform = gameObject.transform.Find( filePath );
			if( transform != null ){
				gameObj = transform.gameObject;
			}
		}else{
			gameObj = GameObject.Find( filePath );				
		}
		
		if( gameObj != null ){
			UILabel label = gameObj.transform.GetComponent<UILabel>();
			if( label != null && text != null ){
				label.text = text;
			}
		}	
	}

	/// <summary>
	/// メニューに使用するシステムフォントの設定
	/// </summary>
	/// <param name="filePath">オブジェクト確認ファイルパス</param>
	/// <param name="text">設定表示テキスト</param>
	/// <param name="gameObject"></param>
	public static void SetTextSysFont( string filePath, string text, GameObject gameObject = null ){

		GameObject gameObj = null;
		
		if( gameObject != null ){
			Transform transform = gameObject.transform.Find( filePath );
			if( transform != null ){
				gameObj = transform.gameObject;
			}
		}else{
			gameObj = GameObject.Find( filePath );				
		}
		
		// Null text skips the whole swap and leaves the UILabel in place.
		if( gameObj != null ){
			UILabel label = gameObj.transform.GetComponent<UILabel>();
			if( text != null ){
				SysFontText sysLabel = gameObj.GetComponent<SysFontText>();
				if( sysLabel == null ){
					gameObj.AddComponent<SysFontText>();
					sysLabel = gameObj.GetComponent<SysFontText>();
				}
				sysLabel.AppleFontName = string.Empty;
				sysLabel.Text = text;	
				if( label != null ){
					// The color is copied from the UILabel before it is destroyed; with no
					// UILabel, the system label keeps its own color.
					sysLabel.FontColor = label.color;
				}
				sysLabel.FontSize = 25;
				sysLabel.IsBold = true;
				sysLabel.Pivot = SysFontText.PivotAlignment.TopLeft;
				sysLabel.MaxWidthPixels = 510;
				
				// The height is the font size plus 2, giving 27 pixels, which is room for one line
				// of 25-pixel text within the 510-pixel width.
				sysLabel.MaxHeightPixels = sysLabel.FontSize + 2;
				Vector3 pos = sysLabel.transform.localPosition;
				pos.y = 10;
				pos.z = -1;
				sysLabel.transform.localPosition = pos;
				
				// The UILabel is destroyed so only the system-font text remains; Object.Destroy
				// takes effect at the end of the current frame.
				UnityEngine.Object.Destroy(label);
			}
		}	
	}

	/// <summary>
	/// メニューの表示切替
	/// </summary>
	/// <param name="filePath">オブジェクト確認ファイルパス</param>
	/// <param name="state">状態（表示もしくは非表示）</param>
	/// <param name="gameObject"></param>
	public static void SetActive(string filePath, bool state = true, GameObject gameObject = null){

		GameObject gameObj = null;
		
		if( gameObject != null ){
			Transform transform = gameObject.transform.Find( filePath );
			if( transform != null ){
				gameObj = transform.gameObject;
			}
		}else{
			gameObj = GameObject.Find( filePath );				
		}
		
		if( gameObj != null ){
			gameObj.SetActive( state );
		}

	}

	/// <summary>
	/// 基本的なダイアログを開く
	/// </summary>
	/// <returns>開いたダイアログのGameObject</returns>
	/// <param name="fileName">タイトルとテキストを区別するためのオブジェクトファイルパス</param>
	/// <param name="title">ダイアログのタイトル</param>
	/// <param name="text">ダイアログの本文</param>
	/// <param name="panelName">親パネル名</param>
	public static GameObject OpenDialog( string fileName, string title = null, string text = null, string panelName = "" ){

		// ダイアログ呼出し
		GameObject dialogObject = GameObject.Find( fileName );
		// An existing object with this name is reused. Otherwise the prefab at
		// UI/prefab/parts/menu/ plus fileName is loaded under the named panel, or under
		// Panel(POPUP) when panelName is null or empty.
		if( dialogObject == null ){
			string pName = POPUP_PANEL_NAME;
			if( !string.IsNullOrEmpty( panelName ) ){
				pName = panelName;
			}
			GameObject pnObj = GameObject.Find( pName );
			dialogObject = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/menu/" + fileName,
			                                                      pnObj.transform,
			                                                      fileName );
		}

		// ダイアログのタイトル・テキストセット（GameObject.FindがPrefabを見つけてしまうため.file_nameで名前を取る）
		SetText( dialogObject.name + "title", title );
		// The child path is the object's name with "title" or "text" appended directly and is
		// found by a global search; a null title or text leaves those labels as they are.
		SetText( dialogObject.name + "text", text );
		
		// 表示アニメーションの再生
		if( dialogObject.GetComponent<Animation>() != null ){
			AnimationClip popupInClip = dialogObject.animation.GetClip( IN_ANIM_POPUP_NAME );
			if( popupInClip != null ){
				ObnerenAnimation obnerenAnime = dialogObject.GetComponent<ObnerenAnimation>();
				obnerenAnime.SetStopType( ObnerenAnimation.EStopType.eTYPE_NONE );
				dialogObject.animation.Play( IN_ANIM_POPUP_NAME );
			}
		}else if( dialogObject.GetComponent<TweenColorObneren>() != null ){
			ObnerenAnimation obnerenAnime = dialogObject.GetComponent<ObnerenAnimation>();
			obnerenAnime.SetStopType( ObnerenAnimation.EStopType.eTYPE_NONE );
			PlayColorObneren( dialogObject );
		}
		return dialogObject;
	}

	/// <summary>
	/// 基本的なダイアログを削除する
	/// </summary>
	/// <param name="dialogObject">削除するダイアログ</param>
	/// <param name="panelName">親パネル名</param>
	public static void CloseDialog( GameObject dialogObject = null, string panelName = "" ){

		// 引数があるかどうかチェック
		if( dialogObject != null ){

			// 非表示アニメーションの再生
			if( dialogObject.GetComponent<Animation>() != null ){
				AnimationClip popupInClip = dialogObject.animation.GetClip( OUT_ANIM_POPUP_NAME );
				if( popupInClip != null ){
					ObnerenAnimation obnerenAnime = dialogObject.GetComponent<ObnerenAnimation>();
					obnerenAnime.SetStopType( ObnerenAnimation.EStopType.eTYPE_DESTROY );
					dialogObject.animation.Play( OUT_ANIM_POPUP_NAME );
					return;
				}
			}else if( dialogObject.GetComponent<TweenColorObneren>() != null ){
				ObnerenAnimation obnerenAnime = dialogObject.GetComponent<ObnerenAnimation>();
				obnerenAnime.SetStopType( ObnerenAnimation.EStopType.eTYPE_DESTROY );
				PlayColorObneren( dialogObject, false );
				return;
			}
			
			// ダイアログ削除
			DeleteDialog( dialogObject );
			return;
		}

		// ダイアログを探して非表示アニメーション再生
		string pName = POPUP_PANEL_NAME;
		if( !string.IsNullOrEmpty( panelName ) ){
			pName = panelName;
		}
		GameObject pnObj = GameObject.Find( pName );
		int childNum = pnObj.transform.childCount;
		for( int i=0 ; i<childNum ; ++i ){
			Transform childTf = pnObj.transform.GetChild(i);
			if( childTf.GetComponent<Animation>() != null ){
				AnimationClip popupInClip = childTf.gameObject.animation.GetClip( OUT_ANIM_POPUP_NAME );
				if( popupInClip != null ){
					childTf.gameObject.animation.Play( OUT_ANIM_POPUP_NAME );
					ObnerenAnimation obnerenAnime = childTf.gameObject.GetComponent<ObnerenAnimation>();
					obnerenAnime.SetStopType( ObnerenAnimation.EStopType.eTYPE_DESTROY );
					continue;
				}
			}else if( childTf.GetComponent<TweenColorObneren>() != null ){
				ObnerenAnimation obnerenAnime = childTf.gameObject.GetComponent<ObnerenAnimation>();
				obnerenAnime.SetStopType( ObnerenAnimation.EStopType.eTYPE_DESTROY );
				PlayColorObneren( childTf.gameObject, false );
				continue;
			}
			DeleteDialog( childTf.gameObject );
		}
	}

	/// <summary>
	/// 引数のダイアログを削除する
	/// </summary>
	/// <param name="dialogObject"></param>
	public static void DeleteDialog( GameObject dialogObject ){

		UnityEngine.Object.Destroy( dialogObject );
		// This only clears the local parameter; the caller's reference still points at the
		// destroyed object.
		dialogObject = null;
	}

	/// <summary>
	/// 引数のobjから色トゥイン再生を行う
	/// </summary>
	/// <param name="gameObject"></param>
	public static void PlayColorObneren( GameObject gameObject, bool isIn = true ){

		// Component order matters: index 0 is the in tween and index 1 the out tween. Each play
		// resets the widget and rewinds to time 0, and asking for the out tween with only one
		// tween plays nothing.
		TweenColorObneren[] ColorObneren = gameObject.transform.GetComponents<TweenColorObneren>();
		if( ColorObneren != null ){
			if( isIn == true ){
				ColorObneren[0].ResetWidget();
				ColorObneren[0].SetTime( 0f );
				ColorObneren[0].Play( true );
			}else if( ColorObneren.Length > 1 ){
				ColorObneren[1].ResetWidget();
				ColorObneren[1].SetTime( 0f );
				ColorObneren[1].Play( true );
			}
		}

	}

	/// <summary>
	/// 引数のobjの色トゥインの再生状況を確認する
	/// </summary>
	/// <returns><c>true</c>, if color obneren was ised, <c>false</c> otherwise.</returns>
	/// <param name="gameObject">Game object.</param>
	public static bool IsPlayColorObneren( GameObject gameObject, bool isIn = true ){
		
		TweenColorObneren[] ColorObneren = gameObject.transform.GetComponents<TweenColorObneren>();
		if( ColorObneren != null ){
			if( isIn == true ){
				// A tween's enabled flag serves as its playing state, and asking for the out tween
				// when there is only one tween returns false.
				return ColorObneren[0].enabled;
			}else if( ColorObneren.Length > 1 ){
				return ColorObneren[1].enabled;
			}
		}
		
		return false;
		
	}

	public static float GetColorObnerenDurationTime( GameObject gameObject, bool isIn = true ){

		TweenColorObneren[] ColorObneren = gameObject.transform.GetComponents<TweenColorObneren>();
		// This stays 0 when the out duration is requested and there is no second tween.
		float time = 0.0f;
		
		if( ColorObneren != null ){
			if( isIn == true ){
				time = ColorObneren[0].duration;
			}else if( ColorObneren.Length > 1 ){
				// Like the two methods above, tween 1 is read only when it exists.
				time = ColorObneren[1].duration;
			}
		}
		
		return time;
		
	}

	/// <summary>
	/// １行に収まる文字数を簡易的に出力
	/// </summary>
	/// <returns>１行に収まる文字数の概算値（オブジェクトが見つからない場合は-1）</returns>
	/// <param name="filePath">制御を行っているUIオブジェクトファイルパス</param>
	public static int GetLineNum( string filePath ){
		
		// GameObject.Find skips inactive objects, so an inactive label also gives -1.
		GameObject gameObj = GameObject.Find( filePath );
		if( gameObj == null ){ return -1; }
		
		// ラベルに設定しているUILabelのスプリクトを取得
		UILabel labelScript = gameObj.GetComponent<UILabel>();
		
		// 文字の行数情報を取得（性格には１個手前の情報が出力されるのでRound前提）
		Vector2 textSize	= labelScript.relativeSize;
		float lineWidth		= labelScript.lineWidth;
		// A relativeSize of (10, 2), lineWidth 300 and scale y 20 give (2*300)/(10*20*0.8) =
		// 600/160 = 3.75, which rounds to 4. Math.Round rounds halves to even, so 2.5 gives 2.
		float result		= ( textSize.y * lineWidth ) / ( textSize.x * labelScript.transform.localScale.y * LINE_HEIGHT_SCALE );
		return (int)System.Math.Round( result );
	}

	/// <summary>
	/// フッターラベルを設定する
	/// </summary>
	/// <param name="textId">テキストID</param>
	public static void SetFooterText( int textId ){
		
		// 表示を行うプロパの取得
		GameObject gameObj = GameObject.Find("footer_label_window");
		// The object must carry a MarqueeText, and the footer mode is set before the text.
		if( gameObj != null ){
			
			MarqueeText marquee = gameObj.GetComponent<MarqueeText>();
			marquee.SetMode( MarqueeText.EMarqueeTextMode.eMODE_FOOTER );
			marquee.label.text = TextData.GetTextByID( textId );
		}
	}

	/// <summary>
	/// 数値を時間に変換する（すでに時間変化している場合は不正値が入る）
	/// </summary>
	/// <returns>時</returns>
	/// <param name="sec">秒</param>
	public static int GetHour( int sec ){
		// Integer division truncates, so 3725 seconds gives 1.
		return sec / 3600;
	}
	/// <summary>
	/// 数値を分に変換する（すでに分変化している場合は不正値が入る）
	/// </summary>
	/// <returns>分</returns>
	/// <param name="sec">秒</param>
	public static int GetMinute( int sec ){
		// The remainder after whole hours is split into minutes: 3725 leaves 125, which gives 2.
		int hour = sec % 3600;
		return hour / 60;
	}
	/// <summary>
	/// 数値を秒に変換する
	/// </summary>
	/// <returns>秒</returns>
	/// <param name="sec">秒</param>
	public static int GetSecond( int sec ){
		// 3725 gives 5. C# remainder keeps the dividend's sign, so -90 gives -30.
		return sec % 60;
	}

	/// <summary>
	/// システムフォントのセットアップ
	/// </summary>
	/// <returns>UISysFontLabel</returns>
	/// <param name="labelObject">ラベルオブジェクト</param>
	/// <param name="fontSize">フォントサイズ</param>
	/// <param name="isMultiLine">複数行表示か</param>
	/// <param name="isBold">太字か( Arial不可 )</param>
	public static UISysFontLabel SetSysFont( GameObject labelObject, int fontSize, bool isMultiLine, bool isBold ){

		// Unlike SetTextSysFont, this copies the UILabel's existing text rather than taking new
		// text and needs a UILabel on the object. The label is destroyed, and color, pivot and
		// position are left for the caller to set on the returned component.
		UISysFontLabel sysLabel = labelObject.GetComponent<UISysFontLabel>();
		if( sysLabel == null ){
			labelObject.AddComponent<UISysFontLabel>();
			sysLabel = labelObject.GetComponent<UISysFontLabel>();
		}
		sysLabel.AppleFontName = string.Empty;
		sysLabel.FontSize = fontSize;
		sysLabel.IsMultiLine = isMultiLine;
		sysLabel.IsBold = isBold;

		UILabel label = labelObject.GetComponent<UILabel>();
		sysLabel.Text = label.text;
		UnityEngine.Object.Destroy( label );		
		return sysLabel;
	}
}
