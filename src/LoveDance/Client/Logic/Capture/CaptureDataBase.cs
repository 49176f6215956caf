using LoveDance.Client.Common;
using UnityEngine;

namespace LoveDance.Client.Logic.Capture
{
	/// <summary>
	/// A screen capture: its texture, the file it is saved as (folder and name), which screen shares
	/// it, the window to show after sharing, and how the screen stood when it was taken.
	/// </summary>
	public class CaptureDataBase
	{
		/// <summary>
		/// How the screen stood; the value indexes the sharing window's button docks.
		/// </summary>
		public enum TextureOrientation
		{
			LeftHorizontal,
			RightHorizontal,
			UpVertical,
			DownVertical,
		}

		public Texture2D m_Texture = null;
		public string m_FileName = string.Empty;
		public string m_AbsoluteParentPath = string.Empty;
		public ShareUIFlag m_ShareUI = ShareUIFlag.None;
		public UIFlag m_NextShowUI = UIFlag.None;
		protected TextureOrientation m_Orientation = TextureOrientation.LeftHorizontal;

		public TextureOrientation GetOrientation()
		{
			return m_Orientation;
		}

		public void DestroyImage()
		{
			if (m_Texture != null)
			{
				Object.Destroy(m_Texture);
			}
			m_Texture = null;
		}

		/// <summary>
		/// Frees the texture and forgets the file it was to be saved as.
		/// </summary>
		public void ReleaseImage()
		{
			DestroyImage();
			m_FileName = string.Empty;
			m_AbsoluteParentPath = string.Empty;
		}
	}
}
