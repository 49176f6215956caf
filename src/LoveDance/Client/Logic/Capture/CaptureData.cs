using System;
using System.Collections;
using LoveDance.Client.Common;
using UnityEngine;

namespace LoveDance.Client.Logic.Capture
{
	/// <summary>
	/// A capture kept as PNG bytes (m_Bytes) to be saved later. CaptureImage takes the screen at the
	/// end of the frame: the start callback runs before (to hide what must not be in the shot), the
	/// end callback after, with the capture.
	/// </summary>
	public class CaptureData : CaptureDataBase
	{
		public byte[] m_Bytes = null;

		public void ReleaseImageAll()
		{
			ReleaseImage();
			m_Bytes = null;
		}

		/// <summary>
		/// Reads the given part of the screen into m_Texture and names the file it is saved as.
		/// </summary>
		protected void TakeScreen(Rect rect)
		{
			int width = Mathf.Max(1, (int)rect.width);
			int height = Mathf.Max(1, (int)rect.height);
			Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);
			texture.ReadPixels(rect, 0, 0);
			texture.Apply();
			m_Texture = texture;
			m_Orientation = Screen.width >= Screen.height ? TextureOrientation.LeftHorizontal : TextureOrientation.UpVertical;
			m_FileName = "Photo_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
			m_AbsoluteParentPath = Application.persistentDataPath + "/Photos/";
		}

		public static void CaptureImage(Callback<CaptureDataBase> startCallback, Callback<CaptureDataBase> endCallback, UIFlag nextShowUI)
		{
			MainCoroutine.mainCoroutine.StartCoroutine(Capture(startCallback, endCallback, nextShowUI));
		}

		static IEnumerator Capture(Callback<CaptureDataBase> startCallback, Callback<CaptureDataBase> endCallback, UIFlag nextShowUI)
		{
			CaptureData data = new CaptureData();
			data.m_NextShowUI = nextShowUI;
			if (startCallback != null)
			{
				startCallback(data);
			}
			yield return new WaitForEndOfFrame();

			data.TakeScreen(new Rect(0, 0, Screen.width, Screen.height));

			if (endCallback != null)
			{
				endCallback(data);
			}
		}
	}
}
