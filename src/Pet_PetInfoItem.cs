/*
 * Shows one pet in a pet-selection grid and keeps its checkbox, carried marker and status label in
 * step with the owning Pet_PetInfoListControl. InitPetInfoItem is a coroutine. It first lets the
 * Pet_GlobItem finish its own setup, then lays the cell out one of two ways: carry lists show
 * checkable sprites, while other lists show level, name and a hint when the pet can be improved or
 * upgraded. Checking the box reports the pet through ChoosePet, and the control's m_nChoosedPetID
 * decides which cell starts checked. Update counts down the bound pet's recovery timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Pet;
using LoveDance.Client.Data.Tips;

public class Pet_PetInfoItem : MonoBehaviour
{
    [SerializeField]
    private Pet_GlobItem m_PetGlobItem;
    [SerializeField]
    private UICheckboxExtern m_CheckBox;
    [SerializeField]
    private UISprite m_SpriteCarried;
    [SerializeField]
    private UILabel m_LabelPetName;
    [SerializeField]
    private UILabel m_LabelCanOperate;

    /// <summary>
    /// Owning list; it is read for the chosen pet ID and told about new choices.
    /// </summary>
    private Pet_PetInfoListControl m_PetInfoControl;
    /// <summary>
    /// Pet bound to this cell. It is null after ClearPetInfoItem, which stops name refresh, the
    /// timer and choice reporting.
    /// </summary>
    private PetBaseInfo m_PetInfo;

    public uint InfoItemPetID
    {
        get
        {
            // An empty cell reports 0.
            uint ret = 0;
            if(m_PetInfo != null)
            {
                ret = m_PetInfo.m_nPetID;
            }
            return ret;
        }
    }

    public IEnumerator InitPetInfoItem(PetBaseInfo petInfo, Pet_PetInfoListControl petInfoControl, PetListType listType)
    {
        m_PetInfoControl = petInfoControl;
        m_PetInfo = petInfo;
        m_PetGlobItem.gameObject.SetActive(true);
        // Drain the glob item's iterator one step per frame, so its setup finishes before any
        // label or checkbox here changes.
        IEnumerator itor = m_PetGlobItem.InitPetGlobItem(petInfo);
        while (itor.MoveNext())
        {
            yield return null;
        }

        if(listType == PetListType.FromCarry)
        {
            m_LabelPetName.text = string.Empty;
            m_LabelCanOperate.text = string.Empty;
            // The checkbox group root is the cell's parent, which is shared by every sibling cell.
            m_CheckBox.radioButtonRoot = transform.parent;
            foreach (UISprite sp in m_CheckBox.checkSprite)
            {
                if (sp != null)
                {
                    sp.gameObject.SetActive(true);
                }
                else
                {
                    Debug.LogError("Pet_PetInfoItem InitPetInfoItem failed.UISprite can not be null.");
                }
            }

            if (petInfo.m_nPetID == petInfoControl.m_nChoosedPetID)
            {
                m_CheckBox.CheckedInstantly = true;
            }
            else
            {
                // The group root is cleared while unchecking and set back afterwards; the
                // non-carry branch and ClearPetInfoItem use the same three steps.
                m_CheckBox.radioButtonRoot = null;
                m_CheckBox.CheckedInstantly = false;
                m_CheckBox.radioButtonRoot = transform.parent;
            }

            // In carry lists the carried sprite marks the pet PetData says is currently carried.
            if (petInfo.m_nPetID == PetData.CurrentCarryPetID)
            {
                m_SpriteCarried.gameObject.SetActive(true);
            }
            else
            {
                m_SpriteCarried.gameObject.SetActive(false);
            }
        }
        else
        {
            m_CheckBox.radioButtonRoot = null;
            m_CheckBox.CheckedInstantly = false;
            m_CheckBox.radioButtonRoot = transform.parent;
            foreach (UISprite sp in m_CheckBox.checkSprite)
            {
                if (sp != null)
                {
                    sp.gameObject.SetActive(false);
                }
                else
                {
                    Debug.LogError("Pet_PetInfoItem InitPetInfoItem failed.UISprite can not be null.");
                }
            }

            // Outside carry lists the same sprite instead marks the pet already chosen in the
            // control.
            if (petInfo.m_nPetID == petInfoControl.m_nChoosedPetID)
            {
                m_SpriteCarried.gameObject.SetActive(true);
            }
            else
            {
                m_SpriteCarried.gameObject.SetActive(false);
            }

            // Example: level 12 and nickname "Kiki" give "Lv12 Kiki".
            m_LabelPetName.text = "Lv" + petInfo.m_nPetLevel.ToString() + " " + petInfo.m_strPetNickname;
            CheckCanOperate(listType);
        }
    }

    public void ClearPetInfoItem()
    {
        m_PetInfo = null;
        m_PetGlobItem.gameObject.SetActive(false);
        // Only a checked box needs the uncheck sequence; the glob item is hidden either way.
        if (m_CheckBox.isChecked)
        {
            m_CheckBox.radioButtonRoot = null;
            m_CheckBox.CheckedInstantly = false;
            m_CheckBox.radioButtonRoot = transform.parent;
        }
    }

    public void RefreshPetName(string newName)
    {
        if (m_PetInfo != null)
        {
            // Updates only the shared data; the label shown is rebuilt on the next
            // InitPetInfoItem.
            m_PetInfo.m_strPetNickname = newName;
        }
    }

    void Update()
    {
        if(m_PetInfo != null)
        {
            if (m_PetInfo.m_nRecoveryTime > 0)
            {
                // Counts down by frame time and clamps at zero: 0.5 left with a 0.8 frame becomes
                // -0.3, then 0.
                m_PetInfo.m_nRecoveryTime -= Time.deltaTime;
                if (m_PetInfo.m_nRecoveryTime <= 0)
                {
                    m_PetInfo.m_nRecoveryTime = 0;
                }
            }
        }
    }

    private void CheckCanOperate(PetListType listType)
    {
        m_LabelCanOperate.text = string.Empty;
        if(m_PetInfo != null)
        {
            // The potential entry may be missing, in which case the global caps from PetMgr are
            // used.
            PetPotentialInfo quolityInfo = LoveDance.Client.Data.StaticData.PetMgr.GetPetPotentialInfoByID(m_PetInfo.m_nPotential);
            if(listType == PetListType.FromImproveQuality)
            {
                byte topQuality = LoveDance.Client.Data.StaticData.PetMgr.PetTopQuality;
                if(quolityInfo != null)
                {
                    topQuality = quolityInfo.m_nPetMaxQuality;
                }
                // A pet can be improved when its quality is under the cap and it has reached its
                // max level.
                if (m_PetInfo.m_nPetQuality < topQuality
                   && m_PetInfo.m_nPetLevel >= m_PetInfo.m_nPetMaxLevel)
                {
                    m_LabelCanOperate.text = SystemTips.GetTipsContent("Pet_Improve_Can");
                }
            }
            else if(listType == PetListType.FromUpgrade)
            {
                byte topUpgrade = LoveDance.Client.Data.StaticData.PetMgr.PetTopUpgrade;
                if(quolityInfo != null)
                {
                    topUpgrade = quolityInfo.m_nPetMaxUpgrade;
                }
                // A pet can be upgraded when its progress is under the cap, its quality has
                // reached PetMgr's global top quality (not the per-potential cap) and its level is
                // at max.
                if (m_PetInfo.m_nPetUpgradeProgress < topUpgrade
                    && m_PetInfo.m_nPetQuality >= LoveDance.Client.Data.StaticData.PetMgr.PetTopQuality
                    && m_PetInfo.m_nPetLevel >= m_PetInfo.m_nPetMaxLevel)
                {
                    m_LabelCanOperate.text = SystemTips.GetTipsContent("Pet_Upgrade_Can");
                }
            }
        }
    }

    private void OnCheckPetItem(bool isChecked)
    {
        // Only a check reports a choice, not an uncheck, and only when the cell is bound.
        if (isChecked && m_PetInfoControl != null && m_PetInfo != null)
        {
            m_PetInfoControl.ChoosePet(m_PetInfo);
        }
    }
}
