/*
 * Positions a web view inside the popup camera's viewport and turns messages from the page into
 * game navigation. margin scales fixed margins, designed for a 640×960 layout, to the camera's
 * pixel size and offset. GetMessage parses a keyword or a prefixed URL, and either opens an
 * in-game page through InfoData and closes the info page's web view, or opens an outside link.
 */
using System;
using UnityEngine;

public class WebView : WebViewObject
{
	// 初期位置
	protected const float BASE_WIDTH = 640f;
	protected const float BASE_HEIGHT = 960f;
	protected const float BASE_MARGIN_WIDTH = 40f;
	protected const float BASE_MARGIN_HEIGHT = 130f;

	public void margin()
	{
		// Margins are fractions of the base layout: 40/640 = 0.0625 of the width and 130/960 ≈
		// 0.135 of the height.
		float ScreenPositionWidth = WebView.BASE_MARGIN_WIDTH / WebView.BASE_WIDTH;
		float ScreenPositionHeight = WebView.BASE_MARGIN_HEIGHT / WebView.BASE_HEIGHT;
		//カメラのViewport変更対応
		Camera camera = GameObject.Find("Camera(POPUP)").GetComponent<Camera>();
		float vpX = camera.pixelRect.x;
		float vpY = camera.pixelRect.y;
		float pixelWidth = camera.pixelWidth;
		float pixelHeight = camera.pixelHeight;
		// With a 1280×1920 camera at offset 0,0 this gives 80 pixels left and right and 260 top
		// and bottom; the viewport's x and y offsets are added to every side.
		int margin_left = (int)(pixelWidth * ScreenPositionWidth + vpX);
		int margin_top = (int)(pixelHeight * ScreenPositionHeight + vpY);
		int margin_right = (int)(pixelWidth * ScreenPositionWidth + vpX);
		int margin_bottom = (int)(pixelHeight * ScreenPositionHeight + vpY);
		
		SetMargins(margin_left, margin_top, margin_right, margin_bottom);
	}

	public static void GetMessage(string message)
	{
		string StrInfoType = null;
		string StrLinkUrl = null;

		if (message.Contains("SAFARI/"))
		{
			// Contains matches the prefix anywhere and Replace strips every occurrence of it, so
			// "SAFARI/page" yields "page".
			StrLinkUrl = message.Replace("SAFARI/", string.Empty);
			StrInfoType = "SAFARI";
		}
		else if (message.Contains("BROWSER/"))
		{
			StrLinkUrl = message.Replace("BROWSER/", string.Empty);
			StrInfoType = "BROWSER";
		}
		else if (message.Contains("LINE/"))
		{
			StrLinkUrl = message.Replace("LINE/", string.Empty);
			StrInfoType = "LINE";
		}
		else
		{
			StrInfoType = message;
		}

		switch (StrInfoType)
		{
		case "GACHA":
			InfoData.GoLinkPageStatic(InfoData.EInfoLinkType.eTYPE_GACHA, 0);
			// In-game destinations close the info page's web view after navigating; outside links
			// leave it open.
			MenuManager.Instance().infoPage.DestroyWebView();
			break;
		case "SHOP":
			InfoData.GoLinkPageStatic(InfoData.EInfoLinkType.eTYPE_SHOP, 0);
			MenuManager.Instance().infoPage.DestroyWebView();
			break;
		case "QUEST":
			InfoData.GoLinkPageStatic(InfoData.EInfoLinkType.eTYPE_QUEST, 0);
			MenuManager.Instance().infoPage.DestroyWebView();
			break;
		case "RANKING":
			InfoData.GoLinkPageStatic( InfoData.EInfoLinkType.eTYPE_RANKING, 0 );
			MenuManager.Instance().infoPage.DestroyWebView();
			break;
		case "GET_BOX":
			InfoData.GoLinkPageStatic( InfoData.EInfoLinkType.eTYPE_GET_BOX, 0 );
			MenuManager.Instance().infoPage.DestroyWebView();
			break;
		case "FRIEND":
			InfoData.GoLinkPageStatic( InfoData.EInfoLinkType.eTYPE_FRIEND, 0 );
			MenuManager.Instance().infoPage.DestroyWebView();
			break;
		case "EVENT_QUEST":
			InfoData.GoLinkPageStatic( InfoData.EInfoLinkType.eTYPE_EVENT_QUEST, 0 );
			MenuManager.Instance().infoPage.DestroyWebView();
			break;
		case "INVITE":
			InfoData.GoLinkPageStatic( InfoData.EInfoLinkType.eTYPE_INVITE, 0 );
			MenuManager.Instance().infoPage.DestroyWebView();
			break;
		case "SAFARI":
			InfoData.GoLinkOutside(InfoData.EOutsideLink.eTYPE_SAFARI, StrLinkUrl);
			break;
		case "BROWSER":
			InfoData.GoLinkOutside(InfoData.EOutsideLink.eTYPE_BROWSER, StrLinkUrl);
			break;
		case "TWITTER":
			InfoData.GoLinkOutside(InfoData.EOutsideLink.eTYPE_TWITTER, null);
			break;
		case "FACE_BOOK":
			InfoData.GoLinkOutside(InfoData.EOutsideLink.eTYPE_FACE_BOOK, null);
			break;
		case "LINE":
			InfoData.GoLinkOutside(InfoData.EOutsideLink.eTYPE_LINE, StrLinkUrl);
			break;
		default:
			// An unrecognised message is treated as a URL as a whole and opened in the browser.
			InfoData.GoLinkOutside(InfoData.EOutsideLink.eTYPE_BROWSER, StrInfoType);
			break;
		}
	}
}
