/*
 * Fills a draggable grid with pooled Pet_SkillItem cells and routes cell clicks to the training or
 * reset controller, chosen by an inspector enum. InitSkillList resets the cache and occupies one
 * cell per skill. It initializes each cell in turn, pumping its atlas load frame by frame, then
 * resets the scroll position. RefreshSkillInfo and GetFirstSkillItem read the cache created by the
 * first InitSkillList, while ClearAllItem checks for it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Pet_SkillList : MonoBehaviour
{
	#region Inspector Variable
	
	[SerializeField] private Pet_SkillTrainingControl m_SkillTraining;
    [SerializeField] private Pet_SkillResetControl m_SkillReset;
	[SerializeField] private UIDraggablePanel m_DragPanel;
	[SerializeField] private UISimpleGrid m_SimpleGrid;
    [SerializeField] private GameObject m_GoSkillPrefab;
	[SerializeField] private SkillListType m_SkillListType;
	
	#endregion

    /// <summary>
    /// Pool of cells built from m_GoSkillPrefab under m_SimpleGrid. Its ItemList is read as the
    /// current set of cells.
    /// </summary>
    private DragpanelItemCache<Pet_SkillItem> m_ItemCache ;

	#region Init Function
	
    public IEnumerator InitSkillList(List<LoveDance.Client.Network.Pet.PetSkillInfo> skillList)
	{
        if (null == m_ItemCache)
        {
            m_ItemCache = new DragpanelItemCache<Pet_SkillItem>(m_GoSkillPrefab, m_SimpleGrid);
        }
        // Returning every cell to the pool first lets a repeated init replace the old list.
        m_ItemCache.ResetCache();
		
        for (int i = 0, count = skillList.Count; i < count; ++i)
        {
            Pet_SkillItem skillItem = m_ItemCache.OccupyItem();

            // A null cell from the cache is skipped, so the grid can hold fewer cells than skills.
            if (null != skillItem)
            {
                IEnumerator itor = skillItem.InitSkillItem(skillList[i], this);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                if (null != skillItem.SkillCheckbox)
                {
                    // Each new cell starts unchecked and unlocked, with this list's transform as
                    // its radio root so all cells share one group.
                    skillItem.SkillCheckbox.radioButtonRoot = null;
                    skillItem.SkillCheckbox.CheckedInstantly = false;
                    skillItem.SkillCheckbox.radioButtonRoot = transform;
                }
                skillItem.SkillLock = false;
            }
        }
        m_DragPanel.ResetPosition();
	}

    /// <summary>
    /// Sends the update to every cell; each cell applies it only when the skill ID matches its own.
    /// </summary>
    public void RefreshSkillInfo(LoveDance.Client.Network.Pet.PetSkillInfo skillInfo)
    {
        int itemNum = m_ItemCache.ItemList.Count;
        for (int i = 0; i < itemNum; ++i)
        {
            Pet_SkillItem tempSkill = m_ItemCache.ItemList[i];
            if (null != tempSkill)
            {
                tempSkill.RefreshSkillInfo(skillInfo);
            }
            else
            {
                Debug.LogError("Pet_SkillList RefreshSkillInfo failed.Pet_SkillItem can not be null.");
            }
        }
    }
	#endregion

    #region Function

    /// <summary>
    /// Training receives only the skill info. Reset also gets the clicked cell and true, so it
    /// offers the lock or unlock prompt.
    /// </summary>
    public void OnClickSkillCallBack(Pet_SkillItem skillItem, LoveDance.Client.Network.Pet.PetSkillInfo skillInfo)
    {
        if (SkillListType.SkillTraining == m_SkillListType)
        {
            if (null != m_SkillTraining)
            {
                m_SkillTraining.ChooseSkill(skillInfo);
            }
        }
        else if(SkillListType.SkillReset == m_SkillListType)
        {
            if (null != m_SkillReset)
            {
                //点击事件返回的需要检查LOCK
                m_SkillReset.ChooseSkill(skillItem, skillInfo, true);
            }
        }
    }

    public Pet_SkillItem GetFirstSkillItem()
    {
        Pet_SkillItem skillItem = null;
        // Returns null when the list is empty or the first cell is null.
        if (m_ItemCache.ItemList.Count > 0 && null != m_ItemCache.ItemList[0])
        {
            skillItem = m_ItemCache.ItemList[0];
        }
        return skillItem;
    }

    public void ClearAllItem()
    {
        if (null != m_ItemCache)
        {
            m_ItemCache.ResetCache();
        }
    }

    #endregion

    #region UI CallBack

    private void OnClickLeftBtn()
    {
        // The arrows scroll a fixed 0.3 step with the wheel factor forced to 1: left is negative,
        // right is positive.
        m_DragPanel.scrollWheelFactor = 1.0f;
        m_DragPanel.Scroll(-0.3f);
    }

    private void OnClickRightBtn()
    {
        m_DragPanel.scrollWheelFactor = 1.0f;
        m_DragPanel.Scroll(0.3f);
    }

    #endregion

    private enum SkillListType
    {
        SkillTraining = 0,
        SkillReset = 1,
    }
}
