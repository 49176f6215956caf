/*
 * Enumerates downloadable asset kinds numbered from 0; MAX is 7, one past AssetBundle.
 */
using UnityEngine;

namespace LoveDance.Client.Loader  
{
	public enum DownLoadAssetType
	{
		None = 0,
		AssetConfig,
		Texture,
		Text,
		Audio,
		Movie,
		AssetBundle,
		MAX,
	}
}
