/*
 * Builds the badge buttons once, with ids 1 through m_LogoCount. Each button is wired to send
 * OnChooseLogo to the create panel.
 */
using UnityEngine;

/// <summary>
/// The badges of the create panel, 1 to m_LogoCount; clicking one chooses it on the panel.
/// </summary>
public class DanceGroupHallUI_LogoList : MonoBehaviour
{
	[SerializeField]
	private DanceGroupHallUI_Create m_CreateUI;

	[SerializeField]
	private UIGrid m_Grid;

	[SerializeField]
	private GameObject m_LogoItemPrefab;

	[SerializeField]
	private ushort m_LogoCount = 8;

	public void InitLogoList()
	{
		// Any existing child means the list is already built, so later calls return at once.
		if (m_Grid.transform.childCount > 0)
		{
			return;
		}
		for (ushort id = 1; id <= m_LogoCount; id++)
		{
			GameObject item = (GameObject)Object.Instantiate(m_LogoItemPrefab);
			item.SetActive(true);
			item.transform.parent = m_Grid.transform;
			item.GetComponent<DanceGroupHallUI_LogoItem>().SetLogo(id);
			// Adds a UIButtonMessage when the prefab has none, so every badge forwards its click.
			UIButtonMessage msg = item.GetComponent<UIButtonMessage>();
			if (msg == null)
			{
				msg = item.AddComponent<UIButtonMessage>();
			}
			msg.target = m_CreateUI.gameObject;
			msg.functionName = "OnChooseLogo";
		}
		m_Grid.Reposition();
	}
}
