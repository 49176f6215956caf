/*
 * Fills a draggable panel with one skill item per learned skill, taking items from a reusable
 * cache, and scrolls it with left and right buttons.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Logic;

public class Pet_InfomationSkillList : MonoBehaviour {
    [SerializeField] UIDraggablePanel m_DragPanel;
    [SerializeField] UISimpleGrid m_SimpleGrid;
    [SerializeField] GameObject m_GoSkillPrefab;

    DragpanelItemCache<Pet_InfomationSkillItem> m_ItemCache = null;

    public IEnumerator InitSkillList(System.Collections.Generic.List<PetSkillInfo> skillList) {
        // The cache is created on first use; ResetCache frees earlier items for reuse before the
        // refill.
        if (m_ItemCache == null) {
            m_ItemCache = new DragpanelItemCache<Pet_InfomationSkillItem>(m_GoSkillPrefab, m_SimpleGrid);
        }
        m_ItemCache.ResetCache();

        // Items are filled one after another, each finishing its atlas load before the next
        // starts; skillList must be non-null.
        for(int i=0; i<skillList.Count; i++) {
            Pet_InfomationSkillItem tempItem = m_ItemCache.OccupyItem();
            if (tempItem != null) {
                IEnumerator itor = tempItem.InitSkillItem(skillList[i]);
                while (itor.MoveNext()) {
                    yield return null;
                }
            }
        }
        m_DragPanel.ResetPosition();
    }

    
    public void ClearAllItem() {
        if (m_ItemCache != null) {
            m_ItemCache.ResetCache();
        }
    }

    /// <summary>
    /// Each button press scrolls a fixed step of 0.3, left negative and right positive.
    /// </summary>
    void OnClickLeftBtn() {
        m_DragPanel.scrollWheelFactor = 1;
        m_DragPanel.Scroll(-0.3f);
    }

    void OnClickRightBtn() {
        m_DragPanel.scrollWheelFactor = 1;
        m_DragPanel.Scroll(0.3f);
    }
}
