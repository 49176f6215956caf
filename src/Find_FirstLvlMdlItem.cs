/*
 * A clickable list entry that keeps a byte index, its label text and an owning list; on click it
 * casts the index to FindFriendType and passes it to that list's SetShowType.
 */
using UnityEngine;
using LoveDance.Client.Logic.Friend;
public class Find_FirstLvlMdlItem : MonoBehaviour  
{
	[SerializeField]
	private UILabel m_ItemLabel;
	private byte m_showIndex;
	private Find_FirstLvlMdlList find_modelList;

	void Start()
	{
			GlobalFunc.SetFont(this.gameObject);
	}

	public void SetItem(byte index, string name, Find_FirstLvlMdlList find_modelList)
	{
		m_showIndex = index;
		m_ItemLabel.text = name;
		this.find_modelList = find_modelList;
	}

	void OnChangeClickEvent(GameObject obj)
	{
		if(find_modelList != null)
			find_modelList.SetShowType((FindFriendType)m_showIndex);
	}
}
