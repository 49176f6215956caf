using UnityEngine;

/// <summary>
/// A row of tabs (children named 0, 1, ...) with an arrow at the chosen one; choosing tab N sends
/// m_FunctionName with (byte)N to m_Receiver.
/// </summary>
public class TabCtrl_ArrowType : MonoBehaviour
{
	[SerializeField]
	private Transform m_Arrow;

	[SerializeField]
	private GameObject m_Receiver;

	[SerializeField]
	private string m_FunctionName = "ChangeTabItem";

	private int m_nCurIndex = 0;

	void Start()
	{
		foreach (Transform tab in transform)
		{
			UIEventListener.Get(tab.gameObject).onClick = OnClickTab;
		}
	}

	public void ResetArrowTo(int index)
	{
		m_nCurIndex = index;
		Transform tab = transform.Find(index.ToString());
		if (tab != null)
		{
			m_Arrow.position = tab.position;
		}
	}

	private void OnClickTab(GameObject tab)
	{
		int index;
		if (int.TryParse(tab.name, out index) && index != m_nCurIndex)
		{
			ResetArrowTo(index);
			m_Receiver.SendMessage(m_FunctionName, (byte)index);
		}
	}
}
