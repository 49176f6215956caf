using UnityEngine;

/// <summary>
/// The scrolling announcements over the screen; windows that cover the whole screen hide them
/// while they show. Made on first use and kept across scenes.
/// </summary>
public class ChatUI_ScrollAnCtrl : MonoBehaviour
{
	private static ChatUI_ScrollAnCtrl s_Instance = null;

	public static ChatUI_ScrollAnCtrl Instance
	{
		get
		{
			if (s_Instance == null)
			{
				GameObject go = new GameObject("ChatUI_ScrollAnCtrl");
				Object.DontDestroyOnLoad(go);
				s_Instance = go.AddComponent<ChatUI_ScrollAnCtrl>();
			}
			return s_Instance;
		}
	}

	public void ShowScorllAn(bool show)
	{
		gameObject.SetActive(show);
	}
}
