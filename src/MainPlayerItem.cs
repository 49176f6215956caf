using LoveDance.Client.Logic.Role;
using LoveDance.Client.Network.Item;

/// <summary>
/// The items of the role of this session: the bag, the storage and what it wears, kept up to date
/// by the server's refreshes.
/// </summary>
public class MainPlayerItem : PlayerItem
{
    public void OnRefreshItem(GameMsg_S2C_RefreshItem msg)
    {
        foreach (CItemBase item in msg.nDicItems.Values)
        {
            SetItem(item);
        }
    }

    public void OnBatchRefreshItem(GameMsg_S2C_BatchRefreshItem msg)
    {
        for (int i = 0; i < msg.m_ListRefreshItemInfo.Count; ++i)
        {
            SetItem(msg.m_ListRefreshItemInfo[i].m_ItemBase);
        }
    }
}
