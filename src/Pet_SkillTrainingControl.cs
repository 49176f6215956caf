/*
 * Runs a skill training panel for one pet. InitSkillTraining stores the pet, clears the selection
 * and hides every detail group, then brings up the dance skill list. A list load selects its first
 * item and shows its info. Selecting a skill shows its current level, and for an activated skill
 * it also shows the next level and the cost and enables the train button. The train button checks
 * the player's balance in the skill's currency and then sends a request or shows a prompt. The
 * server reply updates the pet's cached skill, redisplays the selected skill, refreshes the list
 * and shows a tip keyed by the error code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Data.Tips;

public class Pet_SkillTrainingControl : NetMonoBehaviour {
    
    #region SerializeField
    [SerializeField]
    private Pet_SkillList m_SkillListControl;
    [SerializeField]
    private Pet_SkillItem m_SkillItemChoosed;
    [SerializeField]
    private GameObject m_GoCurLevelInfo;
    [SerializeField]
    private GameObject m_GoNextLevelInfo;
    [SerializeField]
    private GameObject m_GoActivedTips;
    [SerializeField]
    private GameObject m_GoMoneyCost;
    [SerializeField]
    private UILabel m_LabelCurLevel;
    [SerializeField]
    private UILabel m_LabelCurDescription;
    [SerializeField]
    private UILabel m_LabelNextLevel;
    [SerializeField]
    private UILabel m_LabelNextDescription;
    [SerializeField]
    private UILabel m_LabelActivedTips;
    [SerializeField]
    private UILabel m_LabelLearnTips;
    [SerializeField]
    private UILabel m_LabelMoneyCount;
    [SerializeField]
    private UISprite m_SpriteMoneySign;
    [SerializeField]
    private UIImageButton m_BtnTraining;
    [SerializeField]
    private UICheckboxExtern m_CheckboxDanceSkill;
    #endregion
    
    #region ClassField
    private PetBaseInfo m_PetInfo;
    private PetSkillInfo m_PetSkillInfo;
    #endregion
    
    
    
    #region method
    public void InitSkillTraining(PetBaseInfo petInfo) {
        m_PetInfo = petInfo;
        // Resetting the selection to null makes the next ShowChoosedSkillInfo treat any skill as
        // new.
        m_PetSkillInfo = null;
        m_SkillItemChoosed.ClearSkillItem();
        m_GoCurLevelInfo.SetActive(false);
        m_GoNextLevelInfo.SetActive(false);
        m_GoActivedTips.SetActive(false);
        m_GoMoneyCost.SetActive(false);
        m_BtnTraining.isEnabled = false;
        // If the dance checkbox is already checked, its handler is called directly to load the
        // list; otherwise the checkbox is checked instead.
        if (m_CheckboxDanceSkill.isChecked) {
            OnCheckDanceSkill(true);
        }
        else {
            m_CheckboxDanceSkill.CheckedInstantly = true;
        }
    }
    
    public void ClearSkillItem() {
        m_SkillItemChoosed.ClearSkillItem();
        m_SkillListControl.ClearAllItem();
    }
    
    public void ChooseSkill(PetSkillInfo skillInfo) {
        // The coroutine is stopped by name before it is restarted, so only the latest choice is
        // displayed.
        StopCoroutine("ShowChoosedSkillInfo");
        StartCoroutine("ShowChoosedSkillInfo", skillInfo);
    }
    
    private IEnumerator ShowChoosedSkillInfo(PetSkillInfo skillInfo) {
        // The comparison is by reference, so choosing the skill object already shown does nothing,
        // while a new object with the same ID is shown again.
        if (m_PetSkillInfo == null || m_PetSkillInfo != skillInfo) {
            m_PetSkillInfo = skillInfo;
            // The chosen item is fully initialised, one frame at a time, before any labels are
            // set.
            IEnumerator itor = m_SkillItemChoosed.InitSkillItem(skillInfo, null);
            while (itor.MoveNext()) { yield return null; }
            if (skillInfo != null) {
                if (skillInfo.m_bSkillActived) {
                    m_GoActivedTips.SetActive(false);
                    m_GoCurLevelInfo.SetActive(true);
                    m_GoNextLevelInfo.SetActive(true);
                    m_GoMoneyCost.SetActive(true);
                    m_BtnTraining.isEnabled = true;
                    // Order matters: SetNextLevelInfo runs after the groups are shown, so at max
                    // level it can hide the next level and cost groups again and disable the
                    // button.
                    SetCurLevelInfo();
                    SetNextLevelInfo();
                    SetMoneyCost();
                }
                else {
                    m_GoNextLevelInfo.SetActive(false);
                    m_GoMoneyCost.SetActive(false);
                    m_BtnTraining.isEnabled = false;
                    m_GoCurLevelInfo.SetActive(true);
                    m_GoActivedTips.SetActive(true);
                    SetCurLevelInfo();
                    SetActivedTips();
                }
            }
            else {
                m_GoCurLevelInfo.SetActive(false);
                m_GoNextLevelInfo.SetActive(false);
                m_GoActivedTips.SetActive(false);
                m_GoMoneyCost.SetActive(false);
                m_BtnTraining.isEnabled = false;
            }
        }
    }
    
    void Start() {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_Pet_RequestTrainingSkillRes, 
            OnGetTrainingSkillRes);
    }
    
    private void OnGetTrainingSkillRes(GameMsgBase msg) {
        // The cast relies on this handler being registered only for
        // MSG_S2C_Pet_RequestTrainingSkillRes.
        GameMsg_S2C_RequestTrainingSkillRes gtMsg = (GameMsg_S2C_RequestTrainingSkillRes)msg;
        // State changes only on success, but the tip below is shown for every error type, under
        // the key "Pet_Skill_TraningRes_" followed by the byte value.
        if (gtMsg.m_nErrorType == (byte)SkillTrainingError.ET_None) {
            // The update applies only when the reply is for the pet shown now. The fields are
            // copied into the pet's existing skill object rather than replacing it.
            if (m_PetInfo != null && m_PetInfo.m_nPetID == gtMsg.m_nTrainingPetID) {
                PetSkillInfo tempSkillInfo = m_PetInfo.GetSkillInfoByID(gtMsg.m_nTrainingSkillID);
                if (tempSkillInfo != null) {
                    tempSkillInfo.m_bSkillActived = gtMsg.m_NewSkillInfo.m_bSkillActived;
                    tempSkillInfo.m_nSkillCurLevel = gtMsg.m_NewSkillInfo.m_nSkillCurLevel;
                    tempSkillInfo.m_nSkillMaxLevel = gtMsg.m_NewSkillInfo.m_nSkillMaxLevel;
                    tempSkillInfo.m_nUpdateMoneyType = gtMsg.m_NewSkillInfo.m_nUpdateMoneyType;
                    tempSkillInfo.m_nUpdateMoneyCount = gtMsg.m_NewSkillInfo.m_nUpdateMoneyCount;
                    tempSkillInfo.m_strCurDescription = gtMsg.m_NewSkillInfo.m_strCurDescription;
                    tempSkillInfo.m_strNextDescription = gtMsg.m_NewSkillInfo.m_strNextDescription;
                }
            }
            // The redisplay uses the message's own skill object. It is a different reference from
            // m_PetSkillInfo, so the reference check lets it through, and it becomes the new
            // selection.
            if (m_PetSkillInfo !=null && m_PetSkillInfo.m_nSkillID == gtMsg.m_nTrainingSkillID) {
                StopCoroutine("ShowChoosedSkillInfo");
                StartCoroutine("ShowChoosedSkillInfo", gtMsg.m_NewSkillInfo);
            }
            m_SkillListControl.RefreshSkillInfo(gtMsg.m_NewSkillInfo);
        }
        string strTips = SystemTips.GetTipsContent("Pet_Skill_TraningRes_"+gtMsg.m_nErrorType.ToString());
        TipsBoxMgr.ShowOKTipsBox(strTips);
    }
    
    private void SetCurLevelInfo() {
        if (m_PetSkillInfo != null) {
            ushort tempLevel = m_PetSkillInfo.m_nSkillCurLevel;
            // The tip format receives an empty first slot and the level as its second.
            m_LabelCurLevel.text = SystemTips.GetTipsContent("Pet_Skill_CurLevel"
                , new string[]{string.Empty, tempLevel.ToString()});
            m_LabelCurDescription.text = m_PetSkillInfo.m_strCurDescription;
        }
    }
    
    private void SetNextLevelInfo() {
        if (m_PetSkillInfo != null) {
            // The next level is computed as current plus one. Training is hidden once this passes
            // the max: with current 5 and max 5, the next level is 6 and nothing is shown.
            ushort tempLevel = (ushort)(m_PetSkillInfo.m_nSkillCurLevel + 1);
            // Max-level check: when the next level is past the maximum, the next level group and
            // the cost are hidden and training is disabled.
            if (tempLevel > m_PetSkillInfo.m_nSkillMaxLevel) {//处于满级就不显示
                m_GoNextLevelInfo.SetActive(false);
                m_GoMoneyCost.SetActive(false);
                m_BtnTraining.isEnabled = false;
            }
            else {
                m_LabelNextLevel.text = SystemTips.GetTipsContent("Pet_Skill_NextLevel"
                , new string[] { string.Empty, tempLevel.ToString() });
                m_LabelNextDescription.text = m_PetSkillInfo.m_strNextDescription;
            }
        }
    }
    
    private void SetActivedTips() {
        if (m_PetSkillInfo != null) {
            m_LabelActivedTips.text = m_PetSkillInfo.m_strActiveDescription;
        }
    }
    
    private void SetMoneyCost() {
        if (m_PetSkillInfo != null) {
            m_LabelMoneyCount.text = m_PetSkillInfo.m_nUpdateMoneyCount.ToString();
            // Each of the three known currencies gets its own sign sprite; any other type leaves
            // the sprite as it was.
            if (m_PetSkillInfo.m_nUpdateMoneyType == (byte)MoneyType.MT_Mibi) {
                m_SpriteMoneySign.spriteName = "shangcheng_M";
            }
            else if (m_PetSkillInfo.m_nUpdateMoneyType == (byte)MoneyType.MT_MibiBind) {
                m_SpriteMoneySign.spriteName = "shangcheng_M_bd";
            }
            else if (m_PetSkillInfo.m_nUpdateMoneyType == (byte)MoneyType.MT_GlodCoin) {
                m_SpriteMoneySign.spriteName = "shangcheng_quan";
            }
        }
    }
    
    private void OnCheckDanceSkill(bool isCheck) {
        // Uncheck events and a missing pet are ignored. Both tab handlers restart the same
        // ShowSkillList coroutine, so switching tabs cancels a pending load.
        if (isCheck && m_PetInfo != null) {
            List<PetSkillInfo> tempSkilList = m_PetInfo.m_listDanceSkill;
            StopCoroutine("ShowSkillList");
            StartCoroutine("ShowSkillList", tempSkilList);
        }
    }
    
    private void OnCheckFightSkill(bool isCheck) {
        if (isCheck && m_PetInfo != null) {
            List<PetSkillInfo> tempSkilList = m_PetInfo.m_listFightSkill;
            StopCoroutine("ShowSkillList");
            StartCoroutine("ShowSkillList", tempSkilList);
        }
    }

    private IEnumerator ShowSkillList(List<PetSkillInfo> skillList) {
        IEnumerator itor = m_SkillListControl.InitSkillList(skillList);
        while (itor.MoveNext()) { yield return null; }
        // After the list is built, the first item is checked and its info is shown inside this
        // coroutine rather than through ChooseSkill.
        Pet_SkillItem tempItem = m_SkillListControl.GetFirstSkillItem();
        if (tempItem != null) {
            tempItem.SkillCheckbox.CheckedInstantly = true;
            itor = ShowChoosedSkillInfo(tempItem.CurSkillInfo);
            while (itor.MoveNext()) { yield return null; }
        }
    }
    
    private void OnClickTrainBtn() {
        if (m_PetInfo != null && m_PetSkillInfo != null) {
            // Only activated skills can be trained.
            if (m_PetSkillInfo.m_bSkillActived) {
                CheckMoney();
            }
        }
    }
    
    private void CheckMoney() {
        // The balance stays 0 if the player, the role attributes or the currency type is missing,
        // so any non-zero cost then takes the shortfall branch.
        uint curMoney = 0;
        PlayerBase mainPlayer = LoveDance.Client.Logic.CommonLogicData.MainPlayer;
        if (mainPlayer != null && mainPlayer.RoleAttr != null) {
            if (m_PetSkillInfo.m_nUpdateMoneyType == (byte)MoneyType.MT_Mibi) {
                curMoney = mainPlayer.RoleAttr.Pt;
            }
            else if (m_PetSkillInfo.m_nUpdateMoneyType == (byte)MoneyType.MT_MibiBind) {
                curMoney = mainPlayer.RoleAttr.PtBind;
            }
            else if (m_PetSkillInfo.m_nUpdateMoneyType == (byte)MoneyType.MT_GlodCoin) {
                curMoney = mainPlayer.RoleAttr.Money;
            }
        }
        // A balance of 100 against a cost of 80 trains at once.
        if (curMoney >= m_PetSkillInfo.m_nUpdateMoneyCount) {
            DoTraining();
        }
        else {
            string strTips = string.Empty;
            // This branch runs only when the balance is below the cost, so the unsigned
            // subtraction cannot wrap: a cost of 80 with a balance of 50 gives 30.
            uint moneyDif = m_PetSkillInfo.m_nUpdateMoneyCount - curMoney;
            // A shortfall in the first currency leads to the recharge prompt. A shortfall in the
            // other two shows the amount missing in a yes/no box whose yes still sends the
            // training request.
            if (m_PetSkillInfo.m_nUpdateMoneyType == (byte)MoneyType.MT_Mibi) {
                RequestRecharge();
            }
            else if (m_PetSkillInfo.m_nUpdateMoneyType == (byte)MoneyType.MT_MibiBind) {
                strTips = SystemTips.GetTipsContent("Pet_NotEnoughMBbind"
                    , new string[]{string.Empty, moneyDif.ToString()});
                TipsBoxMgr.ShowYesNoTipsBox(strTips, DoTraining);                
            }
            else if (m_PetSkillInfo.m_nUpdateMoneyType == (byte)MoneyType.MT_GlodCoin) {
                strTips = SystemTips.GetTipsContent("Pet_NotEnoughGlodCoin"
                    , new string[]{string.Empty, moneyDif.ToString()});
                TipsBoxMgr.ShowYesNoTipsBox(strTips, DoTraining);
            }
        }
    }
    
    private void RequestRecharge() {
        string strTips = string.Empty;
        // A recharge is offered only when both the recharge function switch and the charge setting
        // are on; otherwise a plain notice is shown.
        if (LoveDance.Client.Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(LoveDance.Client.Common.FunctionSwitch.Recharge)
            && LoveDance.Client.Data.Setting.SystemSetting.IsOpenCharge()) {
            strTips = SystemTips.GetTipsContent("Pet_NotEnoughMB");
            string str_OK = SystemTips.GetTipsContent("Goods_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(strTips, str_OK, DoRecharge);
        }
        else {
            strTips = SystemTips.GetTipsContent("Pet_Infomation_NotEnoughMoney");
            TipsBoxMgr.ShowOKTipsBox(strTips);
        }
    }
    
    private void DoRecharge() {
        MainLogic.RequestRecharge();
    }

    private void DoTraining() {
        // The state is checked again because this can run later from a tip box callback, after the
        // selection has changed. The result arrives in OnGetTrainingSkillRes.
        if (m_PetInfo != null && m_PetSkillInfo !=null && m_PetSkillInfo.m_bSkillActived) {
            GameMsg_C2S_RequestTrainingSkill gtMsg = new GameMsg_C2S_RequestTrainingSkill();
            gtMsg.m_nTrainingPetID = m_PetInfo.m_nPetID;
            gtMsg.m_nTrainingSkillID = m_PetSkillInfo.m_nSkillID;
            NetworkMgr.SendMsg(gtMsg);
        }
    }
    #endregion
}
