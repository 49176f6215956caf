/*
 * Unity component that holds the mall share photo's background texture, its camera and two corner
 * markers, all set in the inspector. InitSharePhoto is a coroutine that loads the background by
 * name, one step per frame, and only then puts it on the texture. ReleaseBGTexture unhooks the
 * texture before releasing it from the loader. The corner getters read world positions, so both
 * transforms must be assigned.
 */
using System.Collections;
using UnityEngine;
using LoveDance.Client.Loader;

namespace LoveDance.Client.Logic.Share
{
	/// <summary>
	/// The mall's share photo: its background picture, the camera that takes it and the corners
	/// the model stands between.
	/// </summary>
	public class MallUI_SharePhotoCtrl : MonoBehaviour
	{
		[SerializeField]
		private UITexture m_Background = null;
		[SerializeField]
		private string m_BackgroundName = "MallShareBG";
		[SerializeField]
		private Camera m_PhotoCamera = null;
		[SerializeField]
		private Transform m_RoleCamTopLeft = null;
		[SerializeField]
		private Transform m_RoleCamBottomRight = null;

		public Camera GetSharePhotoCamera()
		{
			return m_PhotoCamera;
		}

		public Vector3 GetRoleCamTopLeftDock()
		{
			return m_RoleCamTopLeft.position;
		}

		public Vector3 GetRoleCamBottomRightDock()
		{
			return m_RoleCamBottomRight.position;
		}

		public IEnumerator InitSharePhoto()
		{
			IEnumerator itor = IconLoader.LoadTextureSync(m_BackgroundName);
			// Advances the loader one step per frame until it finishes, then reads the loaded
			// texture.
			while (itor.MoveNext())
			{
				yield return null;
			}
			m_Background.mainTexture = IconLoader.GetTexture(m_BackgroundName);
		}

		public void ReleaseBGTexture()
		{
			// The widget drops the texture first. The loader is then asked to release it by the
			// same name used to load it.
			m_Background.mainTexture = null;
			IconLoader.ReleaseTexture(m_BackgroundName, null);
		}
	}
}
