/*
 * Shows one pet's details in a UI panel, either the player's carried pet or a friend's pet, by
 * filling labels, experience and endurance bars, a potential grade sprite and a recovery countdown
 * from a PetBaseInfo. Once the labels are set, a coroutine loads the pet icon, the learned skill
 * list and a 3D pet model viewed through a UI camera, one after another; hiding or clearing tears
 * the model down again. Server replies to rename, carry and unload requests are handled here and
 * update the nickname label or the carry button caption. Update counts the recovery timer down and
 * refreshes its label every 15 frames while recovery is pending, and guide arrows are attached
 * whenever the pet guide reaches the matching step.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Network;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Loader;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Logic.GuideArrow;

public class Pet_InfomationControl : NetMonoBehaviour {
    /// <summary>
    /// Set by InitMyPetInfo or InitFriendPetInfo; ShowPetInfo fills the carry caption, experience,
    /// endurance bar and recovery time only for FromMyPet, so for a friend's pet those keep
    /// whatever they showed before.
    /// </summary>
    PetInfoType m_enumPetInfoType;

    [SerializeField] Pet_PetInfoListControl m_PetInfoListControl;
    [SerializeField] Pet_InfomationChangeName m_InfoChangeName;
    [SerializeField] Pet_InfomationSkillList m_InfoSkillList;

    [SerializeField] Pet_GlobItem m_PetIcon;
    [SerializeField] UILabel m_LabelNewName;
    [SerializeField] UILabel m_LabelName;
    [SerializeField] UILabel m_LabelAttribute;
    [SerializeField] UILabel m_LabelLevel;
    [SerializeField] UILabel m_LabelExp;
    [SerializeField] UILabel m_LabelEndurance;
    [SerializeField] UILabel m_LabelRecovery;
    [SerializeField] UILabel m_LabelUpgrade;
    [SerializeField] UILabel m_LabelCarryBtnWord;
    [SerializeField] UISprite m_SpritePotential;
    [SerializeField] UISprite m_SpriteExpBar;
    [SerializeField] UISprite m_SpriteEnduranceBar;
    /// <summary>
    /// The localScale.x each bar gets when the current value equals the maximum; smaller values
    /// scale proportionally.
    /// </summary>
    [SerializeField] float m_nExpBarMaxLength = 100.0f;
    [SerializeField] float m_nEnduranceBarMaxLength = 100.0f;

    [SerializeField] UILabel m_LabelNoPetTips;
    [SerializeField] GameObject m_GoTipsBubble;
    /// <summary>
    /// Shown while a pet is displayed and hidden when none is; every entry should be set, since a
    /// null one is only logged.
    /// </summary>
    [SerializeField] GameObject[] m_GoArrayHide;

    /// <summary>
    /// The two corners bound the screen area of the pet model camera; m_Camera also turns the dock
    /// corners below into screen points for guide arrows.
    /// </summary>
    [SerializeField] Transform m_TransTopLeft;
    [SerializeField] Transform m_TransButtomRight;
    [SerializeField] Camera m_Camera;

    [SerializeField] PetScrutinizeControl m_PetScrutinizeControl;

    /// <summary>
    /// Each dock group is a guide arrow anchor plus the corners of its highlight area: the pet
    /// list, the carry button and the close button.
    /// </summary>
    [SerializeField] Transform m_itemDock = null;
    [SerializeField] Transform m_itemDockTL = null;
    [SerializeField] Transform m_itemDockBR = null;

    [SerializeField] Transform m_carryDock = null;
    [SerializeField] Transform m_carryDockTL = null;
    [SerializeField] Transform m_carryDockBR = null;

    [SerializeField] Transform m_closeDock = null;
    [SerializeField] Transform m_closeDockTL = null;
    [SerializeField] Transform m_closeDockBR = null;

    
    /// <summary>
    /// Key returned by CreateUIPetCamera and handed back to DestroyUIPetCamera; reset to 0 when the
    /// model is dropped.
    /// </summary>
    int m_nPetCameraKey = 0;

    Pet m_PetModel = null;
    PetBaseInfo m_PetInfo = null;
    uint m_nCurPetID = 0;
    bool m_bNeedRecovery = false;
    /// <summary>
    /// True when the shown pet is the carried one, so OnClickCarryBtn sends an unload request
    /// instead of a carry request.
    /// </summary>
    bool m_bUnloadCurPet = false;
    /// <summary>
    /// Seconds left until endurance recovers; counted down in Update and clamped at 0.
    /// </summary>
    float m_nCurRecoveryTime = 0.0f;
    /// <summary>
    /// Slot reserved with ObjectPositionData for the model; only its x is used, and the value
    /// returned on unregistering is kept here.
    /// </summary>
    Vector3 m_PetPos = ObjectPositionData.DefaultPositon;

    /// <summary>
    /// Displays the currently carried pet; when its ID is 0 the no-carry tip is written after
    /// ShowPetInfo, so it replaces whatever bubble ShowPetInfo left.
    /// </summary>
    public void InitMyPetInfo() {
        m_enumPetInfoType = PetInfoType.FromMyPet;
        if (m_InfoChangeName != null) {
            m_InfoChangeName.gameObject.SetActive(false);
        }
        m_nCurPetID = PetData.CurrentCarryPetID;
        ShowPetInfo(PetData.m_PetInfoCurrentCarry);

        if (m_GoTipsBubble != null && m_LabelNoPetTips != null) {
            if (m_nCurPetID == 0) {
                m_LabelNoPetTips.text = SystemTips.GetTipsContent("Pet_Infomation_NoCarryPet");
                m_GoTipsBubble.gameObject.SetActive(true);
            } else {
                m_GoTipsBubble.gameObject.SetActive(false);
            }
        }
        
        if (m_PetInfoListControl != null) {
            m_PetInfoListControl.InitPetInfoList(null, m_nCurPetID);
        }

        // Points the guide arrow left to right at the pet list when SelectPet is the current guide
        // step, then advances the step so the arrow is attached once.
        if (PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.SelectPet)) {
            Vector3 pos = m_Camera.WorldToScreenPoint(m_itemDockTL.position);
            Vector3 pos2 = m_Camera.WorldToScreenPoint(m_itemDockBR.position);
            PetGuideCtrl.AttachPetGuideArrow(SystemTips.GetTipsContent("PetGuide_SelectPet"), m_itemDock,
                                         GuideArrowDir.L2R, pos, pos2);
            PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.SelectPet);
        }
    }


    /// <summary>
    /// Friend pets skip the carry, experience, endurance and recovery parts of ShowPetInfo, and the
    /// rename panel is closed.
    /// </summary>
    public void InitFriendPetInfo(PetBaseInfo petInfo) {
        m_enumPetInfoType = PetInfoType.FromFriendPet;
        if (m_InfoChangeName != null) {
            m_InfoChangeName.gameObject.SetActive(false);
        }
        
        ShowPetInfo(petInfo);
    }
    
    /// <summary>
    /// A non-null info fills every label and starts the InitPetInfo load; null blanks the labels,
    /// shows the tip bubble and destroys any shown model.
    /// </summary>
    public void ShowPetInfo(PetBaseInfo petInfo) {
        if (petInfo != null) {
            // Guide step SelectCarry: the arrow points top to bottom at the carry button, then the
            // step advances.
            if (PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.SelectCarry)) {
                Vector3 pos = m_Camera.WorldToScreenPoint(m_carryDockTL.position);
                Vector3 pos2 = m_Camera.WorldToScreenPoint(m_carryDockBR.position);
                PetGuideCtrl.AttachPetGuideArrow(SystemTips.GetTipsContent("PetGuide_SelectCarry"), m_carryDock,
                                                 GuideArrowDir.T2B, pos, pos2);
                PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.SelectCarry);
            }

            if (m_GoTipsBubble != null) {
                m_GoTipsBubble.gameObject.SetActive(false);
            }
            
            for (int i = 0, icount = m_GoArrayHide.Length; i < icount; i++) {
                GameObject goTempBtn = m_GoArrayHide[i];
                if (goTempBtn != null) {
                    goTempBtn.SetActive(true);
                } else {
                    Debug.LogError("Pet_InfomationControl ShowPetInfo failed.GameObject can not be null.");
                }
            }

            // Must be set before InitPetInfo starts, because the icon, skill list and model are
            // all built from m_PetInfo.
            m_PetInfo = petInfo;
            m_nCurPetID = petInfo.m_nPetID;
            m_LabelNewName.text = petInfo.m_strPetNickname;
            m_LabelName.text = petInfo.m_strPetOrgName;
            m_LabelLevel.text = "Lv"+petInfo.m_nPetLevel.ToString();
            m_LabelEndurance.text = petInfo.m_nPetCurEndurance.ToString()+"/"+petInfo.m_nPetMaxEndurance.ToString();

            // Progress 0 shows the not-upgraded tip; any other value is looked up by PetMgr.
            if (petInfo.m_nPetUpgradeProgress != 0) {
                m_LabelUpgrade.text = PetMgr.GetPetUpgradeName(petInfo.m_nPetUpgradeProgress);
            } else {
                m_LabelUpgrade.text = SystemTips.GetTipsContent("Pet_Upgrade_NotYet");
            }

            m_LabelAttribute.text = PetMgr.GetPetAttributeName(petInfo.m_nPetAttribute);

            SetPotentialSign(petInfo.m_nPotential);

            if (m_enumPetInfoType == PetInfoType.FromMyPet) {
                if (petInfo.m_nPetID == PetData.CurrentCarryPetID) {
                    m_bUnloadCurPet = true;
                    m_LabelCarryBtnWord.text = SystemTips.GetTipsContent("Pet_Infomation_Unload");
                } else {
                    m_bUnloadCurPet = false;
                    m_LabelCarryBtnWord.text = SystemTips.GetTipsContent("Pet_Infomation_Carry");
                }

                // At maximum level the bar is drawn with current over current, so it is full
                // unless experience is 0 (e.g. 500 exp gives 500/500 and the full length 100), and
                // the number text is blanked.
                if (petInfo.m_nPetLevel >= petInfo.m_nPetMaxLevel) {
                    SetExpBar((float)petInfo.m_nPetCurExp, (float)petInfo.m_nPetCurExp);
                    m_LabelExp.text = string.Empty;
                } else {
                    SetExpBar((float)petInfo.m_nPetCurExp, (float)petInfo.m_nPetMaxExpCurLevel);
                    m_LabelExp.text = petInfo.m_nPetCurExp.ToString()+"/"+petInfo.m_nPetMaxExpCurLevel.ToString();
                }

                SetEnduranceBar(petInfo.m_nPetCurEndurance, petInfo.m_nPetMaxEndurance);
            
                // Seeds the countdown from the pet info; Update counts it down from here.
                m_nCurRecoveryTime = petInfo.m_nRecoveryTime;
                SetRecoveryTime(m_nCurRecoveryTime);
            }

            
            // Stopping by name before starting again keeps a load for a previously shown pet from
            // running alongside the new one; StopCoroutine with a string only stops coroutines
            // started with that same string.
            StopCoroutine("InitPetInfo");
            LoadingControl.ShowLoading(false);
            StartCoroutine("InitPetInfo");
        } else {
            // No pet: hide the per-pet buttons, stop any load in progress and reset every display
            // to empty.
            if (m_GoTipsBubble != null) {
                m_GoTipsBubble.gameObject.SetActive(true);
            }
            
            for (int i = 0, icount = m_GoArrayHide.Length; i < icount; i++) {
                GameObject goTempBtn = m_GoArrayHide[i];
                if (goTempBtn != null) {
                    goTempBtn.SetActive(false);
                } else {
                    Debug.LogError("Pet_InfomationControl ShowPetInfo failed.GameObject can not be null.");
                }
            }
            
            StopCoroutine("InitPetInfo");
            LoadingControl.ShowLoading(false);
            m_PetInfo = null;
            m_LabelNewName.text = string.Empty;
            m_LabelName.text = string.Empty;
            m_LabelAttribute.text = string.Empty;
            m_LabelLevel.text = string.Empty;
            m_LabelExp.text = string.Empty;
            m_LabelEndurance.text = string.Empty;
            m_LabelRecovery.text = string.Empty;
            m_LabelUpgrade.text = string.Empty;
            // The caption goes back to the carry wording even though no pet is shown.
            m_LabelCarryBtnWord.text = SystemTips.GetTipsContent("Pet_Infomation_Carry");

            m_nCurRecoveryTime = 0.0f;
            SetRecoveryTime(m_nCurRecoveryTime);

            SetPotentialSign(0);

            m_PetIcon.gameObject.SetActive(false);

            HidePetModel();
        }
    }

    //no pet exist
    public void SetNoPetTips() {
        if (m_GoTipsBubble != null && m_LabelNoPetTips != null) {
            m_LabelNoPetTips.text = SystemTips.GetTipsContent("Pet_Infomation_NoPet");
            m_GoTipsBubble.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Empties the pet list and skill list, hides the icon and bubble, stops any load and destroys
    /// the model; the text labels keep their last values.
    /// </summary>
    public void ClearInfomation() {
        if (m_PetInfoListControl != null) {
            m_PetInfoListControl.ClearPetInfoList();
        }
        
        m_InfoSkillList.ClearAllItem();

        m_PetIcon.gameObject.SetActive(false);

        if (m_GoTipsBubble != null) {
            m_GoTipsBubble.gameObject.SetActive(false);
        }
        StopCoroutine("InitPetInfo");
        LoadingControl.ShowLoading(false);
        m_PetInfo = null;
        HidePetModel();
    }
    
    /// <summary>
    /// Registers handlers for the three server replies this panel reacts to.
    /// </summary>
    private void Start() {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestChangePetNameRes, OnChangeNameRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestUnloadCarryPetRes, OnUnloadCarryPet);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestChangeCarryPetRes, OnChangeCarryPet);
    }

    /// <summary>
    /// Only the countdown runs every frame; the label is rebuilt every 15th frame, and once the
    /// time reaches 0 that refresh clears m_bNeedRecovery and blanks the label.
    /// </summary>
    private void Update() {
        if (m_nCurRecoveryTime > 0) {
            m_nCurRecoveryTime -= Time.deltaTime;
            if (m_nCurRecoveryTime <= 0) {
                m_nCurRecoveryTime = 0;
            }
        }
        if (m_bNeedRecovery && m_PetInfo!=null && Time.frameCount % 15 == 0) {//when recovery, check 15 frames
            SetRecoveryTime(m_nCurRecoveryTime);
        }
    }

    /// <summary>
    /// The tip key is built from the error code, e.g. code 2 reads
    /// "Pet_Infomation_ChangeNameRes_2". On success the nickname is copied only if the renamed pet
    /// is still the one shown, but the rename panel closes either way.
    /// </summary>
    void OnChangeNameRes(GameMsgBase msg) {
        GameMsg_S2C_RequestChangePetNameRes gtRes = msg as GameMsg_S2C_RequestChangePetNameRes;
        string strTips = SystemTips.GetTipsContent("Pet_Infomation_ChangeNameRes_" + gtRes.m_nErrorType);
        if (gtRes.m_nErrorType == 0) {
            if (m_PetInfo != null && m_PetInfo.m_nPetID == gtRes.m_nChangeNamePetID) {
                m_PetInfo.m_strPetNickname = gtRes.m_strNewPetName;
                m_LabelNewName.text = gtRes.m_strNewPetName;
            }
            m_InfoChangeName.gameObject.SetActive(false);
            TipsBoxMgr.ShowOKTipsBox(strTips, null);
        } else if (gtRes.m_nErrorType == 4) {//money not enough
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge()) {
                string strCheatTips = SystemTips.GetTipsContent("Goods_Recharge");
                TipsBoxMgr.ShowYesNoTipsBox(strTips, strCheatTips, DoRecharge, null);
            } else {
                strTips = SystemTips.GetTipsContent("Pet_InfoList_NotEnoughMoney");
                TipsBoxMgr.ShowOKTipsBox(strTips, null);
            }
        } else {
            TipsBoxMgr.ShowOKTipsBox(strTips, null);
        }
        
    }


    /// <summary>
    /// On success the caption and m_bUnloadCurPet are chosen by comparing the shown pet with
    /// PetData.CurrentCarryPetID as it stands when the reply is handled.
    /// </summary>
    void OnUnloadCarryPet(GameMsgBase msg) {
        GameMsg_S2C_RequestUnloadCarryPetRes gtRes = msg as GameMsg_S2C_RequestUnloadCarryPetRes;
        string strTips = SystemTips.GetTipsContent("Pet_Infomation_UnloadRes_" + gtRes.m_nErrorType);

        TipsBoxMgr.ShowOKTipsBox(strTips, null);

        if (gtRes.m_nErrorType == 0) {
            if (m_PetInfo != null && m_PetInfo.m_nPetID == PetData.CurrentCarryPetID) {
                m_bUnloadCurPet = true;
                m_LabelCarryBtnWord.text = SystemTips.GetTipsContent("Pet_Infomation_Unload");
            } else {
                m_bUnloadCurPet = false;
                m_LabelCarryBtnWord.text = SystemTips.GetTipsContent("Pet_Infomation_Carry");
            }
        }
    }

    /// <summary>
    /// Same caption update as OnUnloadCarryPet, driven by the carry reply and its own tip keys.
    /// </summary>
    void OnChangeCarryPet(GameMsgBase msg) {
        GameMsg_S2C_RequestChangeCarryPetRes gtRes = msg as GameMsg_S2C_RequestChangeCarryPetRes;
        string strTips = SystemTips.GetTipsContent("Pet_Infomation_CarryRes_" + gtRes.m_nErrorType);

        TipsBoxMgr.ShowOKTipsBox(strTips, null);

        if (gtRes.m_nErrorType == 0) {
            if (m_PetInfo != null && m_PetInfo.m_nPetID == PetData.CurrentCarryPetID) {
                m_bUnloadCurPet = true;
                m_LabelCarryBtnWord.text = SystemTips.GetTipsContent("Pet_Infomation_Unload");
            } else {
                m_bUnloadCurPet = false;
                m_LabelCarryBtnWord.text = SystemTips.GetTipsContent("Pet_Infomation_Carry");
            }
        }

    }

    /// <summary>
    /// Runs the icon, skill list and model loaders strictly in order by stepping their enumerators
    /// by hand, so each inner step takes one frame and inner yield values are dropped; m_PetInfo
    /// must be non-null throughout.
    /// </summary>
    IEnumerator InitPetInfo() {
        IEnumerator itor = null;

        m_PetIcon.gameObject.SetActive(true);
        
        itor = m_PetIcon.InitPetGlobItem(m_PetInfo);
        while (itor.MoveNext()) {
            yield return null;
        }

        itor = m_InfoSkillList.InitSkillList(m_PetInfo.GetAllLearnedSkillList());
        while (itor.MoveNext()) {
            yield return null;
        }

        itor = ShowPetModel();
        while (itor.MoveNext()) {
            yield return null;
        }
    }

    /// <summary>
    /// Shows the loading mark, destroys any previous model first (camera, position slot, then
    /// waiting for DestroyPet), then builds a new model from a copy of the pet info, owned by the
    /// main player.
    /// </summary>
    IEnumerator ShowPetModel() {  
        LoadingControl.ShowLoading(true);
        IEnumerator itor = null;
        if (m_PetModel != null) {
            m_PetModel.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;
            Pet tempPet = m_PetModel;
            m_PetModel = null;
            m_PetPos = ObjectPositionData.UnRegistModelPosition(m_PetPos);
            itor = tempPet.DestroyPet();
            while (itor.MoveNext()) {
                yield return null;
            }
        }

        PlayerPet gtPP = PlayerPet.CopyFrom(m_PetInfo);
        m_PetModel = Pet.CreatePetLogic(gtPP, CommonLogicData.MainPlayerID, false);
        itor = m_PetModel.CreatePetPhysics(true, false);
        while (itor.MoveNext()) {
            yield return null;
        }

        // Only x is replaced by the registered slot, so each shown model gets its own x while y
        // and z stay as physics creation left them.
        m_PetPos = ObjectPositionData.RegistModelPosition();
        Vector3 tempPos = m_PetModel.transform.position;
        tempPos.x = m_PetPos.x;
        m_PetModel.transform.position = tempPos;

        // The camera renders the Pet layer into the area between the two corner transforms, and
        // the scrutinize control gets the same key to drive it.
        m_nPetCameraKey = m_PetModel.CreateUIPetCamera(m_TransTopLeft.position, m_TransButtomRight.position, m_Camera,
                                                       new CameraLevel(CameraLevel.UICross),
                                                       GameLayer.Pet);
        //show pet scrutinize
        m_PetScrutinizeControl.InitControl(m_PetModel, m_nPetCameraKey);
        LoadingControl.ShowLoading(false);
    }

    /// <summary>
    /// Stops this component's coroutines, including any InitPetInfo load, and runs DestroyPet on
    /// MainCoroutine so the teardown goes on separately from the coroutines just stopped.
    /// </summary>
    void HidePetModel() {
        if (m_PetModel != null) {
            m_PetModel.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;
            Pet tempPet = m_PetModel;
            m_PetModel = null;
            m_PetPos = ObjectPositionData.UnRegistModelPosition(m_PetPos);
            StopAllCoroutines();
            MainCoroutine.mainCoroutine.StartCoroutine(tempPet.DestroyPet());
        }
    }

    /// <summary>
    /// Experience 0 or a non-positive maximum hides the bar; otherwise the current value is clamped
    /// to the maximum and scaled, e.g. 30 of 120 with length 100 gives an x scale of 25 and height
    /// 16.
    /// </summary>
    void SetExpBar(float curExp, float maxExp) {
        float nLength = 0.0f;
        if (curExp == 0) {
            m_SpriteExpBar.gameObject.SetActive(false);
        } else if (maxExp > 0) {
            if (curExp > maxExp) {
                curExp = maxExp;
            }

            if (maxExp != 0) {
                nLength = (curExp / maxExp) * m_nExpBarMaxLength;
                m_SpriteExpBar.gameObject.SetActive(true);
                m_SpriteExpBar.transform.localScale = new Vector3(nLength, 16, 1);
            } else {
                m_SpriteExpBar.gameObject.SetActive(false);
                Debug.LogError("Max Exp can not be 0");
            }
        } else {
            m_SpriteExpBar.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same rules as SetExpBar for endurance: 0 or a non-positive maximum hides the bar, and e.g.
    /// 40 of 50 with length 100 gives an x scale of 80.
    /// </summary>
    void SetEnduranceBar(float curEndurance, float maxEndurance) {
        float nLength = 0.0f;
        if (curEndurance == 0) {
            m_SpriteEnduranceBar.gameObject.SetActive(false);
        } else if (maxEndurance > 0) {
            if (curEndurance > maxEndurance) {
                curEndurance = maxEndurance;
            }

            if (maxEndurance != 0) {
                nLength = (curEndurance / maxEndurance) * m_nEnduranceBarMaxLength;
                m_SpriteEnduranceBar.gameObject.SetActive(true);
                m_SpriteEnduranceBar.transform.localScale = new Vector3(nLength, 16, 1);
            } else {
                m_SpriteEnduranceBar.gameObject.SetActive(false);
                Debug.LogError("Max Endurance can not be 0");
            }
        } else {
            m_SpriteEnduranceBar.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Formats the remaining seconds as HH:MM:SS with days dropped by the modulo 86400, e.g. 3725.4
    /// gives hour 3725/3600 = 1, minute 125/60 = 2 and second 3725 % 60 = 5, so "01:02:05". A
    /// positive time also turns on the periodic refresh in Update.
    /// </summary>
    void SetRecoveryTime(float seconds) {
        if (seconds > 0) {
            m_bNeedRecovery = true;
            int nHour = (int)(seconds % 86400) / 3600;
            int nMinute = (int)(seconds % 3600) / 60;
            int nSecond = (int)seconds % 60;
            string strTime = nHour.ToString("D2") + ":" + nMinute.ToString("D2") + ":" + nSecond.ToString("D2");
            m_LabelRecovery.text = SystemTips.GetTipsContent("Pet_EnduranceRecovery", string.Empty,
                                                                  strTime);
        } else {
            m_bNeedRecovery = false;
            m_LabelRecovery.text = string.Empty;
        }
    }

    /// <summary>
    /// Grades 1 to 5 map to the sprites D, C, B, A and S; a value above 5 shows the sprite with an
    /// empty name, and 0 resets it to D and hides it.
    /// </summary>
    void SetPotentialSign(byte potential) {
        if (m_SpritePotential != null) {
            if (potential > 0) {
                m_SpritePotential.transform.gameObject.SetActive(true);
                string strSpriteName = string.Empty;
                if (potential == 1) {
                    strSpriteName = "D";
                } else if (potential == 2) {
                    strSpriteName = "C";
                } else if (potential == 3) {
                    strSpriteName = "B";
                } else if (potential == 4) {
                    strSpriteName = "A";
                } else if (potential == 5) {
                    strSpriteName = "S";
                }

                m_SpritePotential.spriteName = strSpriteName;
            } else {
                m_SpritePotential.spriteName = "D";
                m_SpritePotential.transform.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Yes callback of the recharge prompt in OnChangeNameRes.
    /// </summary>
    void DoRecharge() {
        MainLogic.RequestRecharge();
    }



    void OnClickCloseBtn() {
        ClearInfomation();
    }

    /// <summary>
    /// Opens the rename panel with the shown pet's ID and nickname; the server reply arrives in
    /// OnChangeNameRes.
    /// </summary>
    void OnClickChangeNameBtn() {
        if (m_PetInfo != null && m_InfoChangeName!=null) {
            m_InfoChangeName.gameObject.SetActive(true);
            m_InfoChangeName.InitChangeName(m_PetInfo.m_nPetID, m_PetInfo.m_strPetNickname);
        }
    }

    /// <summary>
    /// Guide step CloseMyPet points the arrow right to left at the close button, saves step Other1
    /// to the server and advances. Nothing is sent unless a pet is shown and the main player
    /// exists; the reply comes back in OnUnloadCarryPet or OnChangeCarryPet.
    /// </summary>
    void OnClickCarryBtn() {
        //guide
        if (PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.CloseMyPet)) {
            Vector3 pos = m_Camera.WorldToScreenPoint(m_closeDockTL.position);
            Vector3 pos2 = m_Camera.WorldToScreenPoint(m_closeDockBR.position);
            PetGuideCtrl.AttachPetGuideArrow(SystemTips.GetTipsContent("PetGuide_ClosePet"), m_closeDock,
                                             GuideArrowDir.R2L, pos, pos2);
            PetGuideData.SendSavePetGuideStep(PetGuideData.PetGuideStep.Other1);
            PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.CloseMyPet);
        }
        PlayerBase player = CommonLogicData.MainPlayer;
        if (m_PetInfo != null && player != null) {
            if (m_bUnloadCurPet) {
                GameMsg_C2S_RequestUnloadCarryPet msg = new GameMsg_C2S_RequestUnloadCarryPet() {
                    m_nSceneID = (byte)player.RoleStyle.StyleType
                };
                NetworkMgr.SendMsg(msg);
            } else {
                GameMsg_C2S_RequestChangeCarryPet msg = new GameMsg_C2S_RequestChangeCarryPet() {
                    m_nNewPetID = m_PetInfo.m_nPetID,
                    m_nSceneID = (byte)player.CurrentStyle
                };
                NetworkMgr.SendMsg(msg);
            }
        }
    }

    /// <summary>
    /// Opens the feeding window with the shown pet's info, passing UI_PetSystem as the window to
    /// return to.
    /// </summary>
    void OnClickFeedingBtn() {
        UIMgr.ShowUISync(UIFlag.UI_PetFeeding, m_PetInfo, UIFlag.UI_PetSystem);
    }
}

/// <summary>
/// Bundles the window a pet info view was opened from, an extra object and the pet's base info.
/// </summary>
public class PetInfoWndParam {
    public UIFlag m_UIFrom;
    public object m_ExtraObject;
    public PetBaseInfo m_PetBaseInfo = null;
}
