using System.Collections;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Share;
using UnityEngine;

namespace LoveDance.Client.Logic.Capture
{
	/// <summary>
	/// A photo of the player's role as a camera of the UI shows it: the part of the screen between two
	/// corners (world points seen by that camera), taken once the role plays the given animation.
	/// </summary>
	public class RoleCompoundData : CaptureData
	{
		private Camera m_ShowCamera = null;
		private Vector3 m_TopLeft = Vector3.zero;
		private Vector3 m_BottomRight = Vector3.zero;
		private string m_AniName = string.Empty;

		public void Init(Camera showCamera, Vector3 topLeft, Vector3 bottomRight, string aniName)
		{
			m_ShowCamera = showCamera;
			m_TopLeft = topLeft;
			m_BottomRight = bottomRight;
			m_AniName = aniName;
		}

		public void CaptureImage(Callback<CaptureDataBase> startCallback, Callback<CaptureDataBase> endCallback, ShareInfo info)
		{
			MainCoroutine.mainCoroutine.StartCoroutine(Capture(startCallback, endCallback, info));
		}

		IEnumerator Capture(Callback<CaptureDataBase> startCallback, Callback<CaptureDataBase> endCallback, ShareInfo info)
		{
			if (!string.IsNullOrEmpty(m_AniName) && info.PlayerTran != null)
			{
				info.PlayerTran.gameObject.SendMessage("PlayActionAnimation", m_AniName, SendMessageOptions.DontRequireReceiver);
			}
			if (startCallback != null)
			{
				startCallback(this);
			}
			yield return new WaitForEndOfFrame();

			Rect rect = new Rect(0, 0, Screen.width, Screen.height);
			if (m_ShowCamera != null)
			{
				Vector3 topLeft = m_ShowCamera.WorldToScreenPoint(m_TopLeft);
				Vector3 bottomRight = m_ShowCamera.WorldToScreenPoint(m_BottomRight);
				rect = new Rect(Mathf.Min(topLeft.x, bottomRight.x), Mathf.Min(topLeft.y, bottomRight.y),
					Mathf.Abs(bottomRight.x - topLeft.x), Mathf.Abs(topLeft.y - bottomRight.y));
			}
			TakeScreen(rect);

			if (endCallback != null)
			{
				endCallback(this);
			}
		}
	}
}
