// Stand-in for the Unity engine: AssetBundle, its requests and Caching. No bundle format is read:
// a bundle is a holder that holds no assets, and nothing is cached.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		public Object Load(string name, Type type) { return null; }
		public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest(Load(name, type)); }
		public bool Contains(string name) { return false; }
		public void Unload(bool unloadAllLoadedObjects) { }

		// null when there is no such file, as in Unity.
		public static AssetBundle CreateFromFile(string path) { return File.Exists(path) ? new AssetBundle() : null; }
		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
		{
			return new AssetBundleCreateRequest(binary != null ? new AssetBundle() : null);
		}
	}

	public sealed class AssetBundleRequest : AsyncOperation
	{
		internal AssetBundleRequest(Object asset)
		{
			this.asset = asset;
			isDone = true;
			progress = 1f;
		}
		public Object asset { get; private set; }
	}

	public sealed class AssetBundleCreateRequest : AsyncOperation
	{
		internal AssetBundleCreateRequest(AssetBundle bundle)
		{
			assetBundle = bundle;
			isDone = true;
			progress = 1f;
		}
		public AssetBundle assetBundle { get; private set; }
	}

	public static class Caching
	{
		public static long maximumAvailableDiskSpace { get; set; }
		public static bool ready { get { return true; } }
		public static bool IsVersionCached(string url, int version) { return false; }
		public static bool CleanCache() { return true; }
	}
}
