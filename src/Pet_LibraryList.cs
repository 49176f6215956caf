/*
 * Shows one page of library pets for an attribute by reusing the grid's children as labels and
 * cloning the prefab when more are needed. InitLibrary stores the page and attribute, then builds
 * the page. RefreshPetList can rebuild later with the same values. A click maps back to the page's
 * pet through the item's name.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network.Pet;

/// <summary>
/// A page of the library for one attribute: an item per pet type (its name, "??" for a type not
/// owned); a click previews it in Pet_Library.
/// </summary>
public class Pet_LibraryList : MonoBehaviour
{
	[SerializeField]
	private Pet_Library m_Library;

	[SerializeField]
	private UIGrid m_Grid;

	[SerializeField]
	private UILabel m_ItemPrefab;

	private List<PetBaseInfo> m_PagePets = new List<PetBaseInfo>();
	private int m_nPage = 0;
	private byte m_nAttType = 0;

	public void InitLibrary(int page, byte attType)
	{
		m_nPage = page;
		m_nAttType = attType;
		RefreshPetList();
	}

	public void RefreshPetList()
	{
		List<PetBaseInfo> pets = PetData.GetLibraryPetsByAtt(m_nAttType);
		// Example: ItemCount 8 and page 2 give start 16. With 20 pets the page holds the last 4. A
		// start past the end gives an empty page.
		int start = m_nPage * m_Library.ItemCount;
		m_PagePets = start < pets.Count ? pets.GetRange(start, System.Math.Min(m_Library.ItemCount, pets.Count - start)) : new List<PetBaseInfo>();
		Transform grid = m_Grid.transform;
		for (int i = 0; i < m_PagePets.Count; i++)
		{
			Transform item = i < grid.childCount ? grid.GetChild(i) : ((GameObject)Object.Instantiate(m_ItemPrefab.gameObject)).transform;
			item.parent = grid;
			// OnClickItem parses this index back out of the name to find the pet.
			item.name = i.ToString();
			item.gameObject.SetActive(true);
			item.GetComponent<UILabel>().text = m_PagePets[i].m_nPetID != 0 ? m_PagePets[i].m_strPetOrgName : "??";
			UIEventListener.Get(item.gameObject).onClick = OnClickItem;
		}
		for (int i = m_PagePets.Count; i < grid.childCount; i++)
		{
			grid.GetChild(i).gameObject.SetActive(false);
		}
		m_Grid.Reposition();
		m_Library.SetPage(m_nPage);
	}

	private void OnClickItem(GameObject item)
	{
		PetBaseInfo info = m_PagePets[int.Parse(item.name)];
		m_Library.OnClick_PetItem(info, info.m_nPetQuality);
	}
}
