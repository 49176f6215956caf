/*
 * Drives the screen that resets a pet's learned skills while keeping some locked. InitSkillReset
 * stores the pet, shows the price and rebuilds the skill list, then auto-selects the first cell
 * without a lock prompt. Later cell clicks select a skill and offer to lock or unlock it, tracking
 * locked skill IDs. The reset button checks that some skill is unlocked, asks for confirmation and
 * checks the balance in the price's currency, then sends the pet ID and locked IDs. The server
 * reply copies the new skills and price onto the pet, rebuilds the list and shows a tip for the
 * error code.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;

public class Pet_SkillResetControl : NetMonoBehaviour
{
    #region Inspector Variable

    [SerializeField]
    private Pet_SkillList m_SkillListControl;

    [SerializeField]
    private Pet_SkillItem m_SkillItemChoosed;

    [SerializeField]
    private GameObject m_GoCurLevelInfo;

    [SerializeField]
    private GameObject m_GoMoneyCost;

    [SerializeField]
    private UILabel m_LabelCurLevel;

    [SerializeField]
    private UILabel m_LabelCurDescription;

    [SerializeField]
    private UILabel m_LabelMoneyCount;

    [SerializeField]
    private UISprite m_SpriteMoneySign;

    #endregion

    private LoveDance.Client.Network.Pet.PetBaseInfo m_PetInfo;
    private LoveDance.Client.Network.Pet.PetSkillInfo m_PetSkillInfo;
    /// <summary>
    /// Cell last selected; lock and unlock prompts toggle this cell's overlay.
    /// </summary>
    private Pet_SkillItem m_PetSkillItem;
    /// <summary>
    /// True only for selections that come from a cell click. The automatic first selection sets it
    /// to false, so no prompt appears.
    /// </summary>
    private bool m_bNeedShowLockTips;
    /// <summary>
    /// Skill IDs the player locked, sent in the reset request. Cleared on init and after a
    /// successful reset.
    /// </summary>
    private List<ushort> m_ListLockSkillID = new List<ushort>();

	// Use this for initialization
	public void InitSkillReset (LoveDance.Client.Network.Pet.PetBaseInfo petInfo) 
    {
        // Selection and locks are cleared on every init. A null pet hides the price and leaves the
        // current list in place.
        m_PetInfo = petInfo;
        m_PetSkillInfo = null;
        m_PetSkillItem = null;
        m_ListLockSkillID.Clear();
        m_SkillItemChoosed.ClearSkillItem();
        m_GoCurLevelInfo.SetActive(false);
        if (null != petInfo)
        {
            m_GoMoneyCost.SetActive(true);
            SetMoneyCost();
            List<LoveDance.Client.Network.Pet.PetSkillInfo> skillList = m_PetInfo.GetAllLearnedSkillList();
            // Stopping by name works because the coroutine is started with the same string
            // overload, which allows a single argument. Only one list load runs at a time.
            StopCoroutine("ShowSkillList");
            StartCoroutine("ShowSkillList", skillList);
        }
        else
        {
            m_GoMoneyCost.SetActive(false);
        }
	}

    public void ClearSkillItem()
    {
        m_SkillItemChoosed.ClearSkillItem();
        m_SkillListControl.ClearAllItem();
    }

    #region Function Call Back

    public void ChooseSkill(Pet_SkillItem skillItem, LoveDance.Client.Network.Pet.PetSkillInfo skillInfo, bool needShowLockTips)
    {
        m_PetSkillItem = skillItem;
        m_bNeedShowLockTips = needShowLockTips;
        // Restarting by name cancels a selection still loading its atlas, so rapid clicks settle
        // on the last one.
        StopCoroutine("ShowChoosedSkillInfo");
        StartCoroutine("ShowChoosedSkillInfo", skillInfo);
    }

    #endregion

    #region Inner Function

    private IEnumerator ShowChoosedSkillInfo(LoveDance.Client.Network.Pet.PetSkillInfo skillInfo)
    {
        // Choosing the same skill object again skips the rebuild, but the lock prompt below still
        // runs. Clicking the selected cell again therefore offers to toggle its lock.
        if (m_PetSkillInfo != skillInfo)
        {
            m_PetSkillInfo = skillInfo;
            // The display cell gets a null list, so clicking it forwards nothing.
            IEnumerator itor = m_SkillItemChoosed.InitSkillItem(skillInfo, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
            if (null != skillInfo)
            {
                m_GoCurLevelInfo.SetActive(true);
                SetCurLevelInfo();
            }
            else 
            {
                Debug.LogError("Skill Reset Only for Learned Skill. Skill Info can not be null !");
            }
            
        }
        if (null != m_PetSkillItem && null != m_PetSkillInfo && m_bNeedShowLockTips)
        {
            CheckLock();
        }
    }

    private void Start()
    {
        // Registers the reset reply handler once, when the component starts.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestResetSkillsRes, OnGetResetSkillRes);
    }

    private void OnGetResetSkillRes(LoveDance.Client.Network.GameMsgBase msg)
    {
        LoveDance.Client.Network.Pet.GameMsg_S2C_RequestResetSkillsRes resetRes = (LoveDance.Client.Network.Pet.GameMsg_S2C_RequestResetSkillsRes)msg;
        //重置成功
        if (0 == resetRes.m_nErrorType)
        {
            // A reply for another pet, or one arriving when no pet is set, changes nothing here
            // but still shows the result tip.
            if (null != m_PetInfo && resetRes.m_nResetSkillPetID == m_PetInfo.m_nPetID)
            {
                m_PetInfo.m_nSkillResetMoneyType = resetRes.m_nResetMoneyType;
                m_PetInfo.m_nSkillResetMoneyCount = resetRes.m_nResetMoneyCount;
                m_PetInfo.m_nDanceSkillCount = resetRes.m_nDanceSkillCount;
                m_PetInfo.m_nFightSkillCount = resetRes.m_nFightSkillCount;
                m_PetInfo.m_listDanceSkill = resetRes.m_listDanceSkill;
                m_PetInfo.m_listFightSkill = resetRes.m_listFightSkill;
                m_GoMoneyCost.SetActive(true);
                SetMoneyCost();
                //重新选择技能
                m_ListLockSkillID.Clear();
                List<LoveDance.Client.Network.Pet.PetSkillInfo> skillList = m_PetInfo.GetAllLearnedSkillList();
                StopCoroutine("ShowSkillList");
                StartCoroutine("ShowSkillList", skillList);
            }
        }

        // The tip key is built from the error code: 0 gives "Pet_Skill_ResetRes_0", and each
        // failure code needs its own entry.
        string strRes = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_Skill_ResetRes_" + resetRes.m_nErrorType.ToString());
        LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(strRes);
    }

    private IEnumerator ShowSkillList(List<LoveDance.Client.Network.Pet.PetSkillInfo> skillList)
    {
        IEnumerator itor = m_SkillListControl.InitSkillList(skillList);
        while (itor.MoveNext())
        {
            yield return null;
        }
        Pet_SkillItem skillItem = m_SkillListControl.GetFirstSkillItem();
        if (null != skillItem)
        {
            m_PetSkillItem = skillItem;
            m_bNeedShowLockTips = false;
            // The first cell is checked instantly and shown without the lock prompt.
            skillItem.SkillCheckbox.CheckedInstantly = true;
            itor = ShowChoosedSkillInfo(skillItem.CurSkillInfo);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    private void SetCurLevelInfo()
    {
        if (null != m_PetSkillInfo)
        {
            UInt16 curLevel = m_PetSkillInfo.m_nSkillCurLevel;
            // Format arguments are an empty string followed by the level; level 5 passes "" and
            // "5".
            m_LabelCurLevel.text = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_Skill_CurLevel", new string[] { string.Empty, curLevel.ToString() });
            m_LabelCurDescription.text = m_PetSkillInfo.m_strCurDescription;
        }
    }

    private void SetMoneyCost()
    {
        if (null != m_PetInfo)
        {
            m_LabelMoneyCount.text = m_PetInfo.m_nSkillResetMoneyCount.ToString();
            // Money types 1, 3 and 2 each set their own sprite. Any other type keeps the previous
            // sprite, though the count still updates.
            if (1 == m_PetInfo.m_nSkillResetMoneyType)
            {
                m_SpriteMoneySign.spriteName = "shangcheng_M";
            }
            else if (3 == m_PetInfo.m_nSkillResetMoneyType)
            {
                m_SpriteMoneySign.spriteName = "shangcheng_M_bd";
            }
            else if (2 == m_PetInfo.m_nSkillResetMoneyType)
            {
                m_SpriteMoneySign.spriteName = "shangcheng_quan";
            }
        }
    }

    private void CheckLock()
    {
        if (null != m_PetSkillItem)
        {
            string strTips = string.Empty;
            // A locked cell offers unlocking and an unlocked one offers locking; the action runs
            // only on Yes.
            if (m_PetSkillItem.SkillLock)
            {
                strTips = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_Skill_Unlock");
                LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(strTips, DoUnlockSkill);
            }
            else
            {
                strTips = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_Skill_Lock");
                LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(strTips, DoLockSkill);
            }
        }
    }

    private void DoLockSkill()
    {
        if (null != m_PetSkillItem && null != m_PetSkillInfo)
        {
            m_PetSkillItem.SkillLock = true;
            // Each ID is added at most once, so repeated locks do not inflate the count the reset
            // button compares.
            if (!m_ListLockSkillID.Contains(m_PetSkillInfo.m_nSkillID))
            {
                m_ListLockSkillID.Add(m_PetSkillInfo.m_nSkillID);
            }
        }
    }

    private void DoUnlockSkill()
    {
        if (null != m_PetSkillItem && null != m_PetSkillInfo)
        {
            m_PetSkillItem.SkillLock = false;
            if (m_ListLockSkillID.Contains(m_PetSkillInfo.m_nSkillID))
            {
                m_ListLockSkillID.Remove(m_PetSkillInfo.m_nSkillID);
            }
        }
    }

    #endregion

    #region UI Callback

    private void OnClickResetBtn()
    {
        //一键重置
        if (null != m_PetInfo)
        {
            string strReset = string.Empty;
            List<LoveDance.Client.Network.Pet.PetSkillInfo> skillList = m_PetInfo.GetAllLearnedSkillList();
            // At least one skill must stay unlocked: with 3 learned skills and 3 locked IDs, 3 <=
            // 3 blocks the reset.
            if (0 == skillList.Count)
            {
                strReset = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_Skill_NoSkill");
                LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(strReset);
            }
            else if (skillList.Count <= m_ListLockSkillID.Count)
            {
                strReset = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_Skill_CanNotReset");
                LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(strReset);
            }
            else
            {
                strReset = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_Skill_ResetTips");
                LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(strReset, CheckMoney);
            }
        }
    }

    private void CheckMoney()
    {
        // The balance stays 0 if the main player or its attributes are missing, or the money type
        // is not 1, 2 or 3.
        UInt32 haveMoney = 0;
        PlayerBase mainPlayer = LoveDance.Client.Logic.CommonLogicData.MainPlayer;
        if (null != mainPlayer && null != mainPlayer.RoleAttr)
        {
            if (1 == m_PetInfo.m_nSkillResetMoneyType)
            {
                haveMoney = (UInt32)mainPlayer.RoleAttr.Pt;
            }
            else if (3 == m_PetInfo.m_nSkillResetMoneyType)
            {
                haveMoney = (UInt32)mainPlayer.RoleAttr.PtBind;
            }
            else if (2 == m_PetInfo.m_nSkillResetMoneyType)
            {
                haveMoney = (UInt32)mainPlayer.RoleAttr.Money;
            }
        }
        // lackNum is computed only when the balance is below the price, so the unsigned
        // subtraction cannot wrap; a price of 100 with 30 held gives 70.
        if (haveMoney >= m_PetInfo.m_nSkillResetMoneyCount)
        {
            DoResetSkill();
        }
        else
        {
            string strMoney = string.Empty;
            UInt32 lackNum = m_PetInfo.m_nSkillResetMoneyCount - haveMoney;
            // A type 1 shortfall goes to the recharge prompt. Types 3 and 2 show the shortfall and
            // call DoResetSkill on Yes; other types show nothing.
            if (1 == m_PetInfo.m_nSkillResetMoneyType)
            {
                RequestRecharge();
            }
            else if (3 == m_PetInfo.m_nSkillResetMoneyType)
            {
                strMoney = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_NotEnoughMBbind", new string[] { string.Empty, lackNum.ToString() });
                LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(strMoney, DoResetSkill);
            }
            else if (2 == m_PetInfo.m_nSkillResetMoneyType)
            {
                strMoney = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_NotEnoughGlodCoin", new string[] { string.Empty, lackNum.ToString() });
                LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(strMoney, DoResetSkill);
            }
        }
    }

    private void RequestRecharge()
    {
        string str = string.Empty;
        // The recharge offer needs both the recharge function switch and the charge setting;
        // otherwise only a plain notice appears.
        if (LoveDance.Client.Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(LoveDance.Client.Common.FunctionSwitch.Recharge)
            && LoveDance.Client.Data.Setting.SystemSetting.IsOpenCharge())
        {
            str = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_NotEnoughMB");
            string strGo = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Recharge");
            LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(str, strGo, DoRecharge);
        } 
        else
        {
            str = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_Infomation_NotEnoughMoney");
            LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(str);
        }
    }

    private void DoRecharge()
    {
        MainLogic.RequestRecharge();
    }

    private void DoResetSkill()
    {
        if (null != m_PetInfo)
        {
            LoveDance.Client.Network.Pet.GameMsg_C2S_RequestResetSkills reqReset = new LoveDance.Client.Network.Pet.GameMsg_C2S_RequestResetSkills();
            reqReset.m_nResetSkillPetID = m_PetInfo.m_nPetID;
            // The screen changes only when OnGetResetSkillRes handles the reply.
            reqReset.m_ListLockSkillID = m_ListLockSkillID;
            LoveDance.Client.Network.NetworkMgr.SendMsg(reqReset);
        }
    }

    #endregion
}
