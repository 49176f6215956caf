using UnityEngine;

/// <summary>
/// A checkbox of a group (the boxes with the same radioButtonRoot) in which up to radioMultiCount may
/// be checked at once; a box past the limit stays unchecked. Checking sends functionChecked, and
/// unchecking functionUnchecked, to eventReceiver with this box's object.
/// </summary>
public class UIMultiCheckbox : MonoBehaviour
{
	public UISprite checkSprite;
	public Transform radioButtonRoot;
	public int radioMultiCount = 1;
	public GameObject eventReceiver;
	public string functionChecked = "OnCheckInvite";
	public string functionUnchecked = "OnCheckCancel";

	private bool m_bChecked = false;

	public bool isChecked
	{
		get { return m_bChecked; }
		set { Set(value, true); }
	}

	/// <summary>
	/// Sets the state without telling eventReceiver.
	/// </summary>
	public bool CheckedInstantly
	{
		set { Set(value, false); }
	}

	private void Start()
	{
		if (eventReceiver == null)
		{
			eventReceiver = gameObject;
		}
	}

	private void OnClick()
	{
		if (enabled)
		{
			isChecked = !m_bChecked;
		}
	}

	private void Set(bool state, bool notify)
	{
		if (m_bChecked == state)
		{
			return;
		}
		if (state && radioButtonRoot != null && CheckedInGroup() >= radioMultiCount)
		{
			return;
		}
		m_bChecked = state;
		if (checkSprite != null)
		{
			checkSprite.alpha = state ? 1f : 0f;
		}
		if (notify && eventReceiver != null)
		{
			eventReceiver.SendMessage(state ? functionChecked : functionUnchecked, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	private int CheckedInGroup()
	{
		int count = 0;
		UIMultiCheckbox[] group = radioButtonRoot.GetComponentsInChildren<UIMultiCheckbox>(true);
		for (int i = 0; i < group.Length; ++i)
		{
			if (group[i].radioButtonRoot == radioButtonRoot && group[i].m_bChecked)
			{
				count++;
			}
		}
		return count;
	}
}
