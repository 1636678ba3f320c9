/*
 * Loads sound prefabs by name through GameLoader, either synchronously or asynchronously once. The
 * name is appended to one of two path prefixes, and the decide sound always takes the permanent
 * prefix.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
public class SoundCommon
{
	public const string SOUND_PATH = "sound/prefab/";
	private const string PERMANENT_SOUND_PATH = "_PERMANENT/sound/prefab/";
	public const string SE_SYS_DECIDE = "sound_sys_decide";
	public const string SE_SYS_ERROR = "sound_sys_error";
	public const string SE_SYS_CANCEL = "sound_sys_cancel";
	public const string SE_SELECT_CARD = "sound_sys_card";

	public SoundCommon()
	{
	}

	public static UnityEngine.GameObject PlaySound(string soundName, bool permanent = false)
	{
		UnityEngine.Object obj;
		// SE_SYS_DECIDE uses the permanent path even when permanent is false, so callers need not
		// pass the flag for it.
		if (soundName == SE_SYS_DECIDE) 
		{
			obj = GameLoader.Instance().AssetLoadObject(PERMANENT_SOUND_PATH + soundName, null, soundName);
		} 
		else if (permanent) 
		{
			obj = GameLoader.Instance().AssetLoadObject(PERMANENT_SOUND_PATH + soundName, null, soundName);
		} 
		else 
		{
			obj = GameLoader.Instance().AssetLoadObject(SOUND_PATH + soundName, null, soundName);
		}
		return (GameObject)obj;
	}

	public static void PlaySoundAsyncOnce(string soundName, bool permanent = false)
	{
		if (soundName == SE_SYS_DECIDE) 
		{
			GameLoader.Instance().AssetLoadAsyncObjectOnce(PERMANENT_SOUND_PATH + soundName, null, soundName);
		} 
		else if (permanent) 
		{
			GameLoader.Instance().AssetLoadAsyncObjectOnce(PERMANENT_SOUND_PATH + soundName, null, soundName);
		} 
		else 
		{
			GameLoader.Instance().AssetLoadAsyncObjectOnce(SOUND_PATH + soundName, null, soundName);
		}
	}
}
