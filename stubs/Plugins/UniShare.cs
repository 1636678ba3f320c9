// Stand-in for the UniShare Weibo sharing plug-in (SinaWeibo, TencentWeibo, ResponseResult). No account
// is bound, nothing is shared and no callback is raised.
using System;

namespace UniShare
{
	public enum ReturnType { ACTION_FAILED, ACTION_SUCCEED }

	public class ResponseResult
	{
		public ReturnType returnType;
		public string description;
	}

	public class SinaWeibo
	{
		public static readonly SinaWeibo instance = new SinaWeibo();

		public event Action<ResponseResult> OnCallBack;
		public event Action OnOauthCallBack;
		public bool IsBinded { get { return false; } }
		public void Authorize() { }
		public void ShareWithImage(string text, string imagePath) { }
	}

	public class TencentWeibo
	{
		public static readonly TencentWeibo instance = new TencentWeibo();

		public event Action<ResponseResult> OnCallBack;
		public event Action OnOauthCallBack;
		public bool IsBinded { get { return false; } }
		public void Authorize() { }
		public void ShareWithImage(string text, string imagePath) { }
	}
}

// The game imports this namespace without using anything from it.
namespace UniShare.GUITool
{
	static class Empty { }
}
