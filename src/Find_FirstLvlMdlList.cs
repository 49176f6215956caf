using UnityEngine;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Friend;

/// <summary>
/// The drop-down of the friend search's ways (by ID, by name; tips "FindFriend_" and the way):
/// one Find_FirstLvlMdlItem each, named after it; the chosen way shows on the drop-down's label, closes it and is the
/// friend window's search way.
/// </summary>
public class Find_FirstLvlMdlList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private GameObject m_ListRoot;
    [SerializeField]
    private UILabel m_ShowLabel;
    [SerializeField]
    private FriendUI_Ctrl m_FriendCtrl;

    private FindFriendType m_ShowType = FindFriendType.ID;

    public FindFriendType ShowType
    {
        get { return m_ShowType; }
    }

    void Start()
    {
        for (FindFriendType type = FindFriendType.ID; type < FindFriendType.Max; type++)
        {
            GameObject go = (GameObject)Object.Instantiate(m_ItemPrefab);
            go.name = type.ToString();
            go.SetActive(true);
            m_Grid.AddItemToGrid(go);
            go.GetComponent<Find_FirstLvlMdlItem>().SetItem((byte)type, TypeName(type), this);
        }
        SetShowType(FindFriendType.ID);
    }

    private static string TypeName(FindFriendType type)
    {
        return SystemTips.GetTipsContent("FindFriend_" + type.ToString());
    }

    public void SetShowType(FindFriendType type)
    {
        m_ShowType = type;
        m_ShowLabel.text = TypeName(type);
        m_ListRoot.SetActive(false);
        m_FriendCtrl.SetSearchType(type);
    }

    private void OnClickShowList()
    {
        m_ListRoot.SetActive(!m_ListRoot.activeSelf);
    }
}
