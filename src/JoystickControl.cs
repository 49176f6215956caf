using UnityEngine;
using LoveDance.Client.Common;

/// <summary>
/// The on-screen joystick: dragging it tells the windows that asked (AddMoveCallBack) that the player
/// steers by hand. There is one, made when first asked for and kept across levels.
/// </summary>
public class JoystickControl : MonoBehaviour
{
	private static JoystickControl s_Instance = null;

	private Callback m_OnMove = null;

	public static JoystickControl Singletion
	{
		get
		{
			if (s_Instance == null)
			{
				GameObject go = new GameObject("JoystickControl");
				DontDestroyOnLoad(go);
				s_Instance = go.AddComponent<JoystickControl>();
			}
			return s_Instance;
		}
	}

	/// <summary>
	/// A window shown again does not get its callback twice.
	/// </summary>
	public void AddMoveCallBack(Callback onMove)
	{
		m_OnMove -= onMove;
		m_OnMove += onMove;
	}

	void OnDrag(Vector2 delta)
	{
		if (m_OnMove != null)
		{
			m_OnMove();
		}
	}

	void OnDestroy()
	{
		if (s_Instance == this)
		{
			s_Instance = null;
		}
	}
}
