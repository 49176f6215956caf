/*
 * Rebuilds the application list from MyDanceGroupData. It destroys the item views kept in
 * m_ManagerApplyItemList, then creates one item per entry of m_ApplyMemberMap under the grid and
 * records it back in that list. Finally it repositions the grid.
 */
using LoveDance.Client.Network.DanceGroup;
using UnityEngine;

/// <summary>
/// The pending applications, one item each (kept in MyDanceGroupData.m_ManagerApplyItemList).
/// </summary>
public class MyDanceGroupUI_Manage_Application : MonoBehaviour
{
	[SerializeField]
	private UIGrid m_Grid;

	[SerializeField]
	private GameObject m_ApplyItemPrefab;

	public void InitApplication()
	{
		foreach (MyDanceGroupUI_Manage_ApplyItem item in MyDanceGroupData.m_ManagerApplyItemList)
		{
			// Items that are already destroyed compare equal to null in Unity and are skipped.
			if (item != null)
			{
				Object.Destroy(item.gameObject);
			}
		}
		MyDanceGroupData.m_ManagerApplyItemList.Clear();
		foreach (ApplyMemberInfo info in MyDanceGroupData.m_ApplyMemberMap.Values)
		{
			GameObject go = (GameObject)Object.Instantiate(m_ApplyItemPrefab);
			// The copy takes the prefab's active state, so it is switched on here.
			go.SetActive(true);
			go.transform.parent = m_Grid.transform;
			MyDanceGroupUI_Manage_ApplyItem item = go.GetComponent<MyDanceGroupUI_Manage_ApplyItem>();
			item.InitApplyItem(info);
			MyDanceGroupData.m_ManagerApplyItemList.Add(item);
		}
		// Lays out the new children. The map's enumeration order decides the row order.
		m_Grid.Reposition();
	}
}
