using UnityEngine;

namespace LoveDance.Client.Loader
{
	/// <summary>
	/// A photo kept in memory by PhotoLoader: its texture, the file's bytes, and how many holders use it.
	/// </summary>
	public class PhotoInfo
	{
		public Texture2D m_Texture = null;
		public byte[] m_Bytes = null;
		public int m_AssetRefer = 0;
	}
}
