/*
 * Creates one spot per entry of AllActivityData.m_AllActList, numbered by its position. CheckSpot
 * lights only the spot whose number matches the index given. Because numbering follows the same
 * list the picture list uses, the lit spot can follow the shown picture.
 */
using UnityEngine;
using LoveDance.Client.Logic.Activity;

/// <summary>
/// A spot per activity picture; the one of the picture shown is lit.
/// </summary>
public class ActivityUI_PictureSpotList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Receiver;
    [SerializeField]
    private GameObject m_SpotPrefab;
    [SerializeField]
    private UISimpleGrid m_Grid;

    private DragpanelItemCache<ActivityUI_PictureSpotItem> m_Cache = null;

    public void InitPicSpotList()
    {
        if (m_Cache == null)
        {
            m_Cache = new DragpanelItemCache<ActivityUI_PictureSpotItem>(m_SpotPrefab, m_Grid);
        }
        m_Cache.ResetCache();
        for (int i = 0; i < AllActivityData.m_AllActList.Count; i++)
        {
            ActivityUI_PictureSpotItem spot = m_Cache.OccupyItem();
            if (spot != null)
            {
                spot.SetSpot(i, m_Receiver);
            }
        }
        // A freshly built list starts with spot 0 lit.
        CheckSpot(0);
    }

    public void CheckSpot(int index)
    {
        // Called before InitPicSpotList, it does nothing.
        if (m_Cache == null)
        {
            return;
        }
        foreach (ActivityUI_PictureSpotItem spot in m_Cache.ItemList)
        {
            spot.SetLight(spot.m_PicSpotIndex == index);
        }
    }
}
