/*
 * Holds two constant hash strings, one for the permanent asset bundle and one for its database
 * file.
 */
using UnityEngine;

using JsonFx.Json;

public class ParmanentAssetBundle
{
	// ParmanentAssetBundleのハッシュ値.
	public const string PARMANENT_ASSETBUNDLE_HASH = "dc14bc1f8b628d84d106148c56795c72";
	// ParmanentDatabaseファイルのハッシュ値.
	public const string PARMANENT_DATABASE_HASH = "897f1b996c6e3d1ef96dd442af31d5c6";
}
