/*
 * Runs the pet incubation room. On the server's room-entry reply it restores the incubator state,
 * then lets the player preview an egg, pay to start hatching, speed it up, level the incubator and
 * open the egg, turning each server reply into changes of buttons, labels and 3D models. Most
 * visual state goes to a PlayMaker FSM by writing an FSM variable and then sending a named event;
 * text, icons, the countdown and models are set directly on the PetSceneBehaviour on the same
 * object. A local timer turns the remaining hatch seconds into a DateTime tick deadline, and once
 * Update sees it has passed, the server is asked whether hatching is done. Awake must run before
 * PlayerEnterScene, and PlayerEnterScene must be paired with ClearPetScene so the guide listeners
 * it adds are removed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using HutongGames.PlayMaker;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Data.Pet;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.GuideArrow;

/// <summary>
/// Click handlers and network replies share m_curEggInfo, m_nIncubatorLevel, m_isIncubating and the
/// timer fields, so every reply must leave them consistent with what the buttons show.
/// </summary>
public class PetScene : NetMonoBehaviour
{
    /// <summary>
    /// Art holder found in Awake; the UI and model methods read its anchors, and most of them log
    /// and return early when it is null.
    /// </summary>
    private PetSceneBehaviour m_Scene;//场景内的美术对象
    /// <summary>
    /// Taken from m_Scene in Awake; the methods that send events use it without a null check, so
    /// they depend on m_Scene having been found.
    /// </summary>
    private PlayMakerFSM m_PlayMaker;

    /// <summary>
    /// Assigned from outside; OpenUIWnd closes its window when one has been set.
    /// </summary>
    private Pet_RoomCtrl m_PetRoomCtrl;

    /// <summary>
    /// Hatched pet shown at PetPos; created by CreatePetModel and released by DeletePetModel.
    /// </summary>
    private Pet m_petModel;//当前场景宠物模型
    /// <summary>
    /// Egg shown at PetEggPos; CreateEggModel destroys any previous egg before making a new one.
    /// </summary>
    private PetEgg m_petEggModel;//当前场景孵化器内蛋的模型

    #region 计时器数据
    /// <summary>
    /// While false, OnSelfTimer returns at once; BeginTimer sets it, and EndTimer or reaching the
    /// deadline clears it.
    /// </summary>
    private bool m_hasTimer = false;
    /// <summary>
    /// Remaining hatch seconds as known locally. Zero means the wait is over: that allows opening
    /// the egg and makes the speed-up click show the egg-shake guide instead of a price.
    /// </summary>
    private long m_nLastTime;
    /// <summary>
    /// Absolute deadline in DateTime ticks (100 ns units); zero until the first BeginTimer.
    /// </summary>
    private long m_nTargetTime;
    #endregion

    #region 当前孵化用的数据
    /// <summary>
    /// Read directly, but written through IsIncubating so the FSM heartbeat flag follows it.
    /// </summary>
    private bool m_isIncubating = false;//是否正在孵化
    /// <summary>
    /// Local copy of the incubator level. It is compared with the egg's required level and with
    /// PetMgr's maximum, and incremented on a successful level-up reply.
    /// </summary>
    private ushort m_nIncubatorLevel;//孵化器等级
    /// <summary>
    /// Static info for the egg being previewed or incubated. It supplies prices and hatch time and
    /// is required by the start-hatch reply; it is cleared after the egg opens.
    /// </summary>
    private PetEggBaseInfo m_curEggInfo = null;//当前预览的宠物蛋 信息
    /// <summary>
    /// Item whose index is sent when the player confirms hatching.
    /// </summary>
    private CItemBase m_curEggItem = null;//当前预览的宠物蛋 物品实例
    #endregion

    #region 倒计时数据
    /// <summary>
    /// Countdown view added at runtime under TransCountdown in Awake.
    /// </summary>
    private PetSceneTimeCountDown m_sceneCountDown;
    #endregion

    #region 属性
    /// <summary>
    /// Write-only; the only reader in this class is OpenUIWnd.
    /// </summary>
    public Pet_RoomCtrl PetRoomCtrl
    {
        set
        {
            m_PetRoomCtrl = value;
        }
    }

    public PetSceneBehaviour PetSceneBehaviour
    {
        get
        {
            return m_Scene;
        }
    }

    /// <summary>
    /// The setter also forwards the value to SetHasPetInHatch, so writing the field directly would
    /// leave the FSM heartbeat background out of step.
    /// </summary>
    public bool IsIncubating
    {
        get
        {
            return m_isIncubating;
        }
        set
        {
            m_isIncubating = value;
            SetHasPetInHatch(m_isIncubating);
        }
    }

    /// <summary>
    /// Number of eggs the main player holds. A missing player, item store or egg list yields 0
    /// instead of throwing, and 0 selects the "no egg" button state.
    /// </summary>
    public int PetEggCount
    {
        get
        {

           PlayerBase player = CommonLogicData.MainPlayer;

            if (null == player)
            {
                return 0;
            }

            if(null == player.RoleItem)
            {
                return 0;
            }

            List<CItemBase> eggList = player.RoleItem.GetPetEggList();

            if(null == eggList)
            {
                return 0;
            }

            else
            {
                return eggList.Count;
            }
        }
    }
    #endregion

    #region 生命周期函数

    void Awake()
    {
        // Lowers VSync to the idle value while this scene is active.
        GameSetting.gameSetting.VSyncCount = CommonDef.GAMESETTING_IDLE_VSYNC;

        m_Scene = gameObject.GetComponent<PetSceneBehaviour>();

        if (null != m_Scene)
        {
            // Only reached when PetSceneBehaviour was found; otherwise m_PlayMaker stays null and
            // later FSM calls would fail.
            m_PlayMaker = m_Scene.PetSceneFSM;
            GlobalFunc.SetFont(m_Scene.LabelGroup);
            SetPetHatchPayIcon();
            // The countdown component is created here and given its digit pictures and grid before
            // any timer update can call SetTimeStr.
            m_sceneCountDown = m_Scene.TransCountdown.AddComponent<PetSceneTimeCountDown>();
            m_sceneCountDown.InitTimeView(m_Scene.PreNumPic, m_Scene.GridCountDown);
        }
        else
        {
            Debug.LogError("PetScene Awake,PetSceneBehaviour can not be null.");
        }

        // Reply handlers are registered up front, before any request from this scene goes out.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_Pet_EnterIncubationRoomRes, OnGetPetEnterIncubationRoomRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_Pet_StartIncubationRes, OnMsg_GetPetStartIncubationRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, OnMsg_RefreshItem);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PetIncubationSpeedUpRes, OnMsg_GetPetSpeedUpIncubationRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_Pet_OpenEggRes, OnMsg_GetPetOpenEggRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PetIncubationRequestRes, OnMsg_GetPetIncubationRequestRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PetIncubatorLevelUpRes, OnMsg_LevelUp);

    }

    /// <summary>
    /// Entry point after the scene loads. It adds the three guide listeners that ClearPetScene
    /// removes, optionally switches the main player to the world style, then restores incubator
    /// state from the reply. msgBase must be a GameMsg_S2C_PetEnterIncubationRoomRes or the cast
    /// throws.
    /// </summary>
    public IEnumerator PlayerEnterScene(bool bNewStyle, GameMsgBase msgBase)
    {
        Messenger.AddListener("PetGuide_FinishGoHatch", ShowPetGuide_GoIncubator);
        Messenger.AddListener("PetGuide_FinishLevelUpWord", ShowPetGuide_SpeedUp);
        Messenger.AddListener("PetGuide_EggShake", ShowPetGuide_EggShake);

        PlayerBase mPlayerBase = CommonLogicData.MainPlayer;
        if (bNewStyle && null != mPlayerBase)
        {
            mPlayerBase.CurrentStyle = PlayerStyleType.World;
        }

        GameMsg_S2C_PetEnterIncubationRoomRes res = (GameMsg_S2C_PetEnterIncubationRoomRes)msgBase;

        IEnumerator itor = InitIncubation(res);

        // Steps the inner routine by hand and yields null per step, so each inner step becomes a
        // one-frame wait and whatever the inner routine yields is not passed up.
        while(itor.MoveNext())
        {
            yield return null;
        }

    }
    #endregion

    #region 非常重要的，展示物显示的预览

    /// <summary>
    /// Points the guide arrow at the speed-up button only while the guide is on the ClickSpeedUp
    /// step, then advances the step so the arrow shows once. The tip wording depends on time left:
    /// a zero target (timer never started) or a passed deadline selects the no-time text.
    /// </summary>
    public void ShowPetGuide_SpeedUp()
    {
        if (m_nTargetTime == 0 || (m_nTargetTime - DateTime.Now.Ticks) <= 0)
        {
            if (PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.ClickSpeedUp))
            {
                // The two dock corners are projected to screen space so the arrow can frame the
                // button in the 3D scene.
                Vector3 vTLPos = m_Scene.UseCamera.WorldToScreenPoint(m_Scene.HatchSpeedUpDockTL.position);
                Vector3 vBRPos = m_Scene.UseCamera.WorldToScreenPoint(m_Scene.HatchSpeedUpDockBR.position);

                PetGuideCtrl.AttachPetGuideArrowIn3DScene(SystemTips.GetTipsContent("PetGuide_ClickSpeedUpNoTime"), m_Scene.HatchSpeedUpDock, GuideArrowDir.T2B, vTLPos, vBRPos);

                PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.ClickSpeedUp);
            }
        }
        else
        {
            if (PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.ClickSpeedUp))
            {
                Vector3 vTLPos = m_Scene.UseCamera.WorldToScreenPoint(m_Scene.HatchSpeedUpDockTL.position);
                Vector3 vBRPos = m_Scene.UseCamera.WorldToScreenPoint(m_Scene.HatchSpeedUpDockBR.position);

                PetGuideCtrl.AttachPetGuideArrowIn3DScene(SystemTips.GetTipsContent("PetGuide_ClickSpeedUp"), m_Scene.HatchSpeedUpDock, GuideArrowDir.T2B, vTLPos, vBRPos);

                PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.ClickSpeedUp);
            }
        }
    }

    /// <summary>
    /// Finds the PetScene through CSceneBehaviour.Current rather than using this instance, and
    /// shows no arrow when there is no current scene or scene behaviour.
    /// </summary>
    public void ShowPetGuide_GoIncubator()
    {
        if (PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.GoIncubator2))
        {
            if (null != CSceneBehaviour.Current)
            {
                PetScene PetScene = CSceneBehaviour.Current.gameObject.GetComponent<PetScene>();
                if (null != PetScene && null != PetScene.PetSceneBehaviour)
                {
                    Transform tTLPos = PetScene.PetSceneBehaviour.IncubationDockTL;
                    Transform tBRPos = PetScene.PetSceneBehaviour.IncubationDockBR;

                    Vector3 vTLPos = PetScene.PetSceneBehaviour.UseCamera.WorldToScreenPoint(tTLPos.position);
                    Vector3 vBRPos = PetScene.PetSceneBehaviour.UseCamera.WorldToScreenPoint(tBRPos.position);

                    PetGuideCtrl.AttachPetGuideArrowIn3DScene(SystemTips.GetTipsContent("PetGuide_GoToIncubator2"), PetScene.PetSceneBehaviour.IncubationDock, GuideArrowDir.T2B, vTLPos, vBRPos);
                    PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.GoIncubator2);
                }
            }
        }
    }

    /// <summary>
    /// Called at the end of InitEggPreview, so the arrow appears only after the egg model is in
    /// place.
    /// </summary>
    public void ShowPetGuide_BeginHatch()
    {
        if (PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.BeginHatch))
        {
            Vector3 vTLPos = m_Scene.UseCamera.WorldToScreenPoint(m_Scene.HatchBtnDockTL.position);
            Vector3 vBRPos = m_Scene.UseCamera.WorldToScreenPoint(m_Scene.HatchBtnDockBR.position);

            PetGuideCtrl.AttachPetGuideArrowIn3DScene(SystemTips.GetTipsContent("PetGuide_BeginHatch"), m_Scene.HatchBtnDock, GuideArrowDir.T2B, vTLPos, vBRPos);
            PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.BeginHatch);
        }
    }

    /// <summary>
    /// Also called from OnClickHatchSpeedUp when no time is left and after a successful speed-up;
    /// it acts only on the EggShake step.
    /// </summary>
    public void ShowPetGuide_EggShake()
    {
        if (PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.EggShake))
        {
            Vector3 vTLPos = m_Scene.UseCamera.WorldToScreenPoint(m_Scene.HatchShellDockTL.position);
            Vector3 vBRPos = m_Scene.UseCamera.WorldToScreenPoint(m_Scene.HatchShellDockBR.position);

            PetGuideCtrl.AttachPetGuideArrowIn3DScene(SystemTips.GetTipsContent("PetGuide_EggShake"), m_Scene.HatchShellDock, GuideArrowDir.T2B, vTLPos, vBRPos);
            PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.EggShake);
        }
    }

    /// <summary>
    /// Sets the default currency icon at startup; SetPetHatchPayValuePreview later swaps the sprite
    /// for each currency.
    /// </summary>
    private void SetPetHatchPayIcon()
    {
        if (null == m_Scene)
        {
            Debug.LogError("PetScene SetPetHatchTitles,PetSceneBehaviour can not be null.");
            return;
        }

        if (null == m_Scene.PicMoney)
        {
            Debug.LogError("PetScene SetPetHatchTitles,m_Scene.PicMoney can not be null.");
            return;
        }

        m_Scene.PicMoney.atlas = CommonUI.AtlasCommonUIPic;
        m_Scene.PicMoney.spriteName = "jinquan";
        m_Scene.PicMoney.MakePixelPerfect();
        m_Scene.PicMoney.enabled = true;
    }

    /// <summary>
    /// Builds the "need pay" text plus the amount and centres icon and text as one group. The
    /// icon's localScale.x is used as its width after MakePixelPerfect, and the text is measured
    /// with the shared UI font. Example: icon width 30 and text width 50 give midVal 40, so text x
    /// = -(50-40) = -10 and icon x = -10 - 15 = -25. An unknown currency keeps the previous sprite
    /// and shows the label without an amount.
    /// </summary>
    public void SetPetHatchPayValuePreview(byte payType, uint nValue)
    {
        if (null == m_Scene)
        {
            Debug.LogError("PetScene SetPetHatchPayValue,PetSceneBehaviour can not be null.");
            return;
        }

        m_Scene.TxtPayValue.text = SystemTips.GetTipsContent("PetScene_NeedPay");

        switch ((Money_Type)payType)
        {
            case Money_Type.GoldCoin: //金券
				{
				    m_Scene.PicMoney.spriteName = "jinquan";
					m_Scene.TxtPayValue.text += nValue.ToString();
				}
				break;
			case Money_Type.MB://MB
				{
					m_Scene.PicMoney.spriteName = "Mb";
					m_Scene.TxtPayValue.text += nValue.ToString();
				}
				break;
			case Money_Type.MBbind://绑定MB
				{
					m_Scene.PicMoney.spriteName = "Mbpink";
					m_Scene.TxtPayValue.text += nValue.ToString();
				}
				break;
            default:
                break;
        }

        m_Scene.PicMoney.MakePixelPerfect();

        float pic = m_Scene.PicMoney.transform.localScale.x;
        // The measured size is in font units, so it is multiplied by the label's scale and rounded
        // up.
        int numWidth = Mathf.CeilToInt(GlobalValue.s_UIFont.CalculatePrintedSize(m_Scene.TxtPayValue.text, false, UIFont.SymbolStyle.None).x * m_Scene.TxtPayValue.transform.localScale.x);
        float midVal = (pic + numWidth) / 2;

        Vector3 realPos = m_Scene.TxtPayValue.transform.localPosition;
        realPos.x = -(numWidth - midVal);
        m_Scene.TxtPayValue.transform.localPosition = realPos;

        Vector3 picpos = m_Scene.PicMoney.transform.localPosition;
        picpos.x = -(numWidth - midVal) - m_Scene.PicMoney.transform.localScale.x / 2;
        m_Scene.PicMoney.transform.localPosition = picpos;
    }

    private void EnablePetHatchPayValuePreview(bool isEnable)
    {
        if (null == m_Scene)
        {
            Debug.LogError("PetScene EnablePetHatchPayValuePreview,PetSceneBehaviour can not be null.");
            return;
        }

        m_Scene.TxtPayValue.gameObject.SetActive(isEnable);
        m_Scene.PicMoney.gameObject.SetActive(isEnable);
    }

    /// <summary>
    /// Formatted by GetTimeString; for example 3725 seconds shows as 1:02:05.
    /// </summary>
    private void SetPetHatchTimePreview(int nSecond)
    {
        if (null == m_Scene)
        {
            Debug.LogError("PetScene SetPetHatchTimePreview,PetSceneBehaviour can not be null.");
            return;
        }

        m_Scene.TxtTimeValue.text = SystemTips.GetTipsContent("PetScene_NeedTime") + GetTimeStringBySecond(nSecond);
    }

    private void EnablePetHatchTimePreview(bool isEnable)
    {
        if (null == m_Scene)
        {
            Debug.LogError("PetScene EnablePetHatchTimePreview,PetSceneBehaviour can not be null.");
            return;
        }

        m_Scene.TxtTimeValue.gameObject.SetActive(isEnable);
    }

    #endregion

    #region 倒计时模块
    /// <summary>
    /// nTick is a remaining duration in DateTime ticks, not seconds; 0 shows as 00:00.
    /// </summary>
    public void SetPetHatchTimeCountDown(long nTick)
    {
        if (null == m_Scene)
        {
            Debug.LogError("PetScene SetPetHatchTimeCountDown,PetSceneBehaviour can not be null.");
            return;
        }

        if (null != m_sceneCountDown)
        {
            m_sceneCountDown.SetTimeStr(GetTimeStringByTicks(nTick));
        }
        else
        {
            Debug.LogError("PetScene EnablePetHatchTimeCountdown,m_sceneCountDown can not be null.");
        }
    }

    public void EnablePetHatchTimeCountdown(bool isEnable)
    {
        if (null == m_Scene)
        {
            Debug.LogError("PetScene EnablePetHatchTimeCountdown,PetSceneBehaviour can not be null.");
            return;
        }

        if (null != m_sceneCountDown)
        {
            m_sceneCountDown.gameObject.SetActive(isEnable);
        }
        else
        {
            Debug.LogError("PetScene EnablePetHatchTimeCountdown,m_sceneCountDown can not be null.");
        }
    }

    /// <summary>
    /// The effect exists only inside the FSM, so it is switched by event name.
    /// </summary>
    private void EnablePetHatchingEffect(bool isEnable)
    {
        if (isEnable)
        {
            m_PlayMaker.SendEvent("OpenHatchingEffect");
        }
        else
        {
            m_PlayMaker.SendEvent("CloseHatchingEffect");
        }
    }

    private string GetTimeStringByTicks(long nTicks)
    {
        TimeSpan timeSpan = new TimeSpan(nTicks);

        return GetTimeString(timeSpan);

    }

    private string GetTimeStringBySecond(int nSecond)
    {
        TimeSpan span = new TimeSpan(0, 0, nSecond);
        return GetTimeString(span);
    }

    /// <summary>
    /// Leading days and hours are dropped while they are zero; once a non-zero leading part
    /// appears, every later part is shown. Minutes and seconds always have two digits, and hours
    /// are unpadded only when no day part comes before them. Examples: 1 day 0 h 3 m 4 s gives
    /// "1:00:03:04"; 2 h 5 m 9 s gives "2:05:09"; 5 m 9 s gives "05:09".
    /// </summary>
    private string GetTimeString(TimeSpan timeSpan)
    {
        bool isOmit = true;
        string result = string.Empty;

        if (!CheckOmit(ref isOmit, timeSpan.Days))
        {
            result += timeSpan.Days.ToString();
            result += ':';
        }

        if (!CheckOmit(ref isOmit, timeSpan.Hours))
        {
            if (string.IsNullOrEmpty(result))
            {
                result += timeSpan.Hours.ToString();
            }
            else
            {
                result += MakeTimeStrPadLeft(timeSpan.Hours);
            }

            result += ':';
        }

        result += MakeTimeStrPadLeft(timeSpan.Minutes);
        result += ':';
        result += MakeTimeStrPadLeft(timeSpan.Seconds);

        return result;
    }

    private string MakeTimeStrPadLeft(int nValue)
    {
        string result = nValue.ToString();
        result = result.PadLeft(2, '0');
        return result;
    }

    /// <summary>
    /// isOmit starts true and turns false at the first non-zero value. After that it stays false,
    /// so no later unit can be omitted.
    /// </summary>
    private bool CheckOmit(ref bool isOmit, int nValue)
    {
        if (isOmit)
        {
            isOmit = nValue == 0;
            return isOmit;
        }
        else
        {
            return false;
        }
    }
    #endregion

    #region 给外界用的，改变当前各种UI状态用的函数
    /// <summary>
    /// Each of these setters writes the named FSM variable if it exists and sends the event either
    /// way, so a missing variable leaves the FSM acting on its old value. Callers in this file pass
    /// 0 while a countdown runs, 1 when the egg is ready and 2 when nothing is incubating.
    /// </summary>
    public void SetHatchSpeedUpBtnState(int nState)
    {
        FsmInt var = m_PlayMaker.FsmVariables.FindFsmInt("isSpeedUpBtnEnable");

        if (null != var)
        {
            var.Value = nState;
        }

        m_PlayMaker.SendEvent("SetHatchSpeedUpBtnState");
    }

    /// <summary>
    /// Callers in this file pass 1 while incubating, 0 when idle with eggs and 2 when idle with no
    /// eggs.
    /// </summary>
    public void SetHatchBeginBtnState(int nState)
    {
        FsmInt var = m_PlayMaker.FsmVariables.FindFsmInt("nHatchBeginBtnState");

        if (null != var)
        {
            var.Value = nState;
        }

        m_PlayMaker.SendEvent("SetHatchBeginBtnState");
    }

    /// <summary>
    /// Callers pass false once the level equals PetMgr's maximum.
    /// </summary>
    public void SetHatchLevelUpBtnState(bool isCanHatch)
    {
        FsmBool var = m_PlayMaker.FsmVariables.FindFsmBool("isCanHatch");

        if (null != var)
        {
            var.Value = isCanHatch;
        }

        m_PlayMaker.SendEvent("SetHatchLevelUpBtnState");
    }

    /// <summary>
    /// Shows "lv. n" and maps the level to a model variant for the FSM: levels 1–2 give 0, levels
    /// 3–4 give 1, and any other value, including 0 and 5 or more, gives 2.
    /// </summary>
    public void SetHatchLevelModel(int nLevel)
    {
        if (null == m_Scene)
        {
            Debug.LogError("PetScene SetHatchLevelModel,PetSceneBehaviour can not be null.");
            return;
        }

        if (null != m_Scene.TxtIncubatorLevel)
        {
            m_Scene.TxtIncubatorLevel.text = "lv. " + nLevel;
        }
        else
        {
            Debug.LogError("PetScene SetHatchLevelModel,m_Scene.TxtIncubatorLevel can not be null.");
        }

        FsmInt var = m_PlayMaker.FsmVariables.FindFsmInt("nHatchLevel");

        if (null != var)
        {
            int nType = 0;
            if (nLevel >= 1 && nLevel <= 2)
            {
                nType = 0;
            }
            else if (nLevel >= 3 && nLevel <= 4)
            {
                nType = 1;
            }
            else
            {
                nType = 2;
            }

            var.Value = nType;
        }

        m_PlayMaker.SendEvent("SetHatchLevelModel");

    }

    /// <summary>
    /// Called through the IsIncubating setter; it switches the FSM heartbeat background.
    /// </summary>
    public void SetHasPetInHatch(bool isHatching)
    {
        FsmBool var = m_PlayMaker.FsmVariables.FindFsmBool("isShowHeartBeat");

        if (null != var)
        {
            var.Value = isHatching;
        }

        m_PlayMaker.SendEvent("EnableHeartBeatBackground");
    }
    #endregion

    #region 当前界面上一些重要的，需要单独指出的按钮行为，是外界调用

    public enum BtnEnum
    {
        Green = 0,
        Red,
        Grey,
        MAX,
    }

    /// <summary>
    /// With nothing incubating and no eggs, asks whether to go to the mall: yes opens the mall, no
    /// still opens the hatch window. In every other case the hatch window opens directly.
    /// </summary>
    public void OnClickHatch()
    {
        if (!m_isIncubating && PetEggCount == 0)
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Pet_NoEggChooseMallOrIncubator"), SystemTips.GetTipsContent("Pet_TipsYes"),
                TipBoxClickYes, TipBoxClickNo);
        }
        else
        {
            OpenUIWnd(UIFlag.UI_PetHatchEgg);
        }
    }

    private void TipBoxClickYes()
    {
        OpenUIWnd(UIFlag.UI_PetMall);
    }

    private void TipBoxClickNo()
    {
        OpenUIWnd(UIFlag.UI_PetHatchEgg);
    }

    public void OnClickSkill()
    {
        OpenUIWnd(UIFlag.UI_PetSkillTraining);
    }

    public void OnClickMall()
    {
        OpenUIWnd(UIFlag.UI_PetMall);
    }

    public void OnClickQuality()
    {
        OpenUIWnd(UIFlag.UI_PetImproveQuality);
    }

    public void OnClickUpgrade()
    {
        OpenUIWnd(UIFlag.UI_PetUpgrade);
    }

    public void OnClickFeeding()
    {
        OpenUIWnd(UIFlag.UI_PetFeeding);
    }

    public void OnClickPetSystem()
    {
        OpenUIWnd(UIFlag.UI_PetSystem);
    }

    /// <summary>
    /// 动画有的时候会因为镜头的关系看起来像是完成了，但是其实没有，所以这个函数用于保证动画一定执行完后直接开启对应UIWnd
    /// </summary>
    public void FinishAnimationPetSystem()
    {
        UIMgr.ShowUISync(UIFlag.UI_PetSystem);
    }

    public void FinishAnimationHatch()
    {
        UIMgr.ShowUISync(UIFlag.UI_PetHatchEgg);
    }

    public void FinishAnimationSkill()
    {
        UIMgr.ShowUISync(UIFlag.UI_PetSkillTraining);
    }

    public void FinishAnimationMall()
    {
        UIMgr.ShowUISync(UIFlag.UI_PetMall);
    }

    public void FinishAnimationQuality()
    {
        UIMgr.ShowUISync(UIFlag.UI_PetImproveQuality);
    }

    public void FinishAnimationUpgrade()
    {
        UIMgr.ShowUISync(UIFlag.UI_PetUpgrade);
    }

    public void FinishAnimationFeeding()
    {
        UIMgr.ShowUISync(UIFlag.UI_PetFeeding);
    }
    
    public void FinishReturnRoom()
    {
        UIMgr.ShowUISync(UIFlag.UI_PetRoom);
    }
    
    
    /// <summary>
    /// These play the shell transitions in the FSM. SetHatchShellOpenOrClose instead sets the final
    /// state through a flag; InitIncubation uses it when restoring the room.
    /// </summary>
    public void OpenHatchShell()
    {
        m_PlayMaker.SendEvent("OpenHatchShell");
    }

    public void CloseHatchShell()
    {
        m_PlayMaker.SendEvent("CloseHatchShell");
    }

    public void SetHatchShellOpenOrClose(bool isOpen)
    {
        FsmBool var = m_PlayMaker.FsmVariables.FindFsmBool("isHatchOpen");

        if (null != var)
        {
            var.Value = isOpen;
        }

        m_PlayMaker.SendEvent("SetHatchShellClose");
    }

    /// <summary>
    /// Acts only while incubating. With time left it prices the speed-up from the remaining time
    /// and asks for confirmation; with no time left it shows the egg-shake guide. During the
    /// EggShake guide step the shown price is 0.
    /// </summary>
    public void OnClickHatchSpeedUp()
    {
        if (m_isIncubating)
        {
            if (m_nLastTime != 0)
            {
                string payType = string.Empty;
                if (PetGuideData.m_curStep == PetGuideData.PetGuideStep.EggShake)
                {
                    payType = SwitchPayStringByType(m_curEggInfo.m_nSpeedupMoneyType, 0);
                }
                else
                {
                    long delta = m_nTargetTime - System.DateTime.Now.Ticks;
                    System.TimeSpan span = new System.TimeSpan(delta);
                    // Weights here are days*1440, hours*60, minutes*1; seconds are dropped, so
                    // under one minute left gives value 0 and a zero cost. Example: 0d 2h 5m 40s
                    // gives 2*60+5 = 125 units.
                    int value = span.Days * 1440 + span.Hours * 60 + span.Minutes;
                    // The total is the per-unit price times the unit count, computed as uint.
                    payType = SwitchPayStringByType(m_curEggInfo.m_nSpeedupMoneyType, m_curEggInfo.m_nSpeedupMoneyCount * (uint)value);
                }
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Pet_PayHatchSpeedUp", string.Empty, payType), TipsBoxResult_SpeedUpYes, null);
                // The guide arrow is removed as soon as the confirmation box is shown.
                PetGuideCtrl.DettachPetGuideArrow();
            }
            else
            {
                ShowPetGuide_EggShake();
            }
        }
    }

    /// <summary>
    /// Needs a previewed egg. If the egg's required incubator level is above the current one it
    /// shows a tip and stops. Otherwise it shows the hatch price, which is 0 while the guide is on
    /// the SpeedUpWord step, and the request is sent only on yes.
    /// </summary>
    public void OnClickHatchBeginHatch()
    {
        if(null == m_curEggInfo)
        {
            return;
        }

        if (!m_isIncubating)
        {
            if (m_curEggInfo.m_nNeedIncubationLevel > m_nIncubatorLevel)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pet_BeginHatch_LevelLow"), null);
                return;
            }
            string payType = string.Empty;
            if (PetGuideData.m_curStep == PetGuideData.PetGuideStep.SpeedUpWord)
            {
                payType = SwitchPayStringByType(m_curEggInfo.m_nHatchMoneyType, 0);
            }
            else
            {
                payType = SwitchPayStringByType(m_curEggInfo.m_nHatchMoneyType, m_curEggInfo.m_nHatchMoneyCount);
            }

            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Pet_PayDoHatch", string.Empty,payType), TipsBoxResult_HatchPetYes, null);
        }
    }

    public void OnClickHatchLevelUp()
    {
        // At the maximum level no price is looked up.
        if (m_nIncubatorLevel == LoveDance.Client.Data.StaticData.PetMgr.IncubatorMaxLevel)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pet_HatchLevelUpMaxError"), null);
            return;
        }

        // Looks up the cost stored for the current level; a missing entry shows the same max-level
        // tip.
        PetIncubatorLevelInfo info = LoveDance.Client.Data.StaticData.PetMgr.GetPetIncubatorLevelInfoByLevel(m_nIncubatorLevel);

        if (null == info)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pet_HatchLevelUpMaxError"), null);
        }
        else
        {
            string payType = SwitchPayStringByType(info.m_nMoneyType, info.m_nPayValue);
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Pet_PayIncubationLevelUp", string.Empty, payType),
                TipsBoxResult_LevelUpYes, null);
        }
    }

    /// <summary>
    /// The open request goes out only while incubating with no time left; MsgWaitControl then waits
    /// for the open-egg reply.
    /// </summary>
    public void OnClickOpenEgg()
    {
        if (m_isIncubating && m_nLastTime == 0)
        {
            GameMsg_C2S_PetOpenEgg msgToSend = new GameMsg_C2S_PetOpenEgg();
            NetworkMgr.SendMsg(msgToSend);
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_Pet_OpenEggRes);
        }
    }
    #endregion

    #region 一些本Class内的工具函数
    /// <summary>
    /// Maps a window flag to the FSM event that plays its transition, and any flag not listed sends
    /// an empty event name. It then plays the title tween forward and closes the room control's
    /// window.
    /// </summary>
    private void OpenUIWnd(UIFlag uiFlag)
    {
        string eventName = string.Empty;

        switch (uiFlag)
        {
            case UIFlag.UI_PetHatchEgg:
                eventName = "OpenHatch";
                break;
            case UIFlag.UI_PetSkillTraining:
                eventName = "OpenSkill";
                break;
            case UIFlag.UI_PetMall:
                eventName = "OpenMall";
                break;
            case UIFlag.UI_PetImproveQuality:
                eventName = "OpenQuality";
                break;
            case UIFlag.UI_PetUpgrade:
                eventName = "OpenUpgrade";
                break;
            case UIFlag.UI_PetFeeding:
                eventName = "OpenFeeding";
                break;
            case UIFlag.UI_PetSystem:
                eventName = "OpenPetSystem";
                break;
        }
        m_PlayMaker.SendEvent(eventName);

        if (null != m_Scene && null != m_Scene.TweenAllTitle)
        {
            m_Scene.TweenAllTitle.Play(true);
        }

        if (null != m_PetRoomCtrl)
        {
            m_PetRoomCtrl.CloseUIWnd();
        }
    }

    /// <summary>
    /// Mirror of OpenUIWnd: it sends "Close" events and plays the title tween backwards, but leaves
    /// the room control alone.
    /// </summary>
    public void CloseUIWnd(UIFlag uiFlag)
    {
        string eventName = string.Empty;
        switch (uiFlag)
        {
            case UIFlag.UI_PetHatchEgg:
                eventName = "CloseHatch";
                break;
            case UIFlag.UI_PetSkillTraining:
                eventName = "CloseSkill";
                break;
            case UIFlag.UI_PetMall:
                eventName = "CloseMall";
                break;
            case UIFlag.UI_PetImproveQuality:
                eventName = "CloseQuality";
                break;
            case UIFlag.UI_PetUpgrade:
                eventName = "CloseUpgrade";
                break;
            case UIFlag.UI_PetFeeding:
                eventName = "CloseFeeding";
                break;
            case UIFlag.UI_PetSystem:
                eventName = "ClosePetSystem";
                break;
        }

        m_PlayMaker.SendEvent(eventName);

        if (null != m_Scene && null != m_Scene.TweenAllTitle)
        {
            m_Scene.TweenAllTitle.Play(false);
        }
    }

    /// <summary>
    /// Restores the room from the entry reply. The level model and level-up button are set first,
    /// and IsIncubating is assigned through the property so the heartbeat background matches.
    /// </summary>
    private IEnumerator InitIncubation(GameMsg_S2C_PetEnterIncubationRoomRes res)
    {
        #region 初始化一些基础数据，包括是否在孵化，孵化器等级等等
        m_nLastTime = res.m_nLastTime;
        m_nIncubatorLevel = res.m_nIncubatorLevel;
        SetHatchLevelModel(res.m_nIncubatorLevel);
        SetHatchLevelUpBtnState(m_nIncubatorLevel != LoveDance.Client.Data.StaticData.PetMgr.IncubatorMaxLevel);
        IsIncubating = res.m_isIncubating;
        #endregion

        #region 根据真实状态调整各个按钮的显示
        IEnumerator itor = null;
        // While incubating, the shell is closed and the egg model is rebuilt from the egg type.
        // Remaining time 0 means ready: the animation plays and speed-up is set to 1. Otherwise
        // the countdown starts from the remaining seconds. If the egg type has no info, the model
        // and timer are skipped but the hatching visuals still show.
        if (m_isIncubating)
        {
            SetHatchShellOpenOrClose(false);
            m_curEggInfo = LoveDance.Client.Data.StaticData.PetMgr.GetEggInfo(res.m_nEggTypeID);
            if (null != m_curEggInfo)
            {
                itor = CreateEggModel(m_curEggInfo.m_strEggModelName);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                if (res.m_nLastTime == 0)
                {
                    SetPetHatchTimeCountDown(0);
                    PlayEggAnimation();
                    SetHatchSpeedUpBtnState(1);
                }
                else
                {
                    BeginTimer(res.m_nLastTime);
                    SetHatchSpeedUpBtnState(0);
                }
            }
            EnablePetHatchTimeCountdown(true);
            EnablePetHatchingEffect(true);
            SetHatchBeginBtnState(1);
        }
        else
        {
            // When idle, the begin button reflects whether any eggs are held, the shell opens and
            // speed-up is set to 2.
            if (PetEggCount == 0)
            {
                SetHatchBeginBtnState(2);
            }
            else
            {
                SetHatchBeginBtnState(0);
            }
            SetHatchShellOpenOrClose(true);
            SetHatchSpeedUpBtnState(2);
            EnablePetHatchTimeCountdown(false);
            EnablePetHatchingEffect(false);
        }
        // The price and time previews belong to egg selection, so they start hidden in both cases.
        EnablePetHatchTimePreview(false);
        EnablePetHatchPayValuePreview(false);
        #endregion

    }
    #endregion

    #region Net相关的方法
    /// <summary>
    /// Only logs errors; the room state itself is applied by InitIncubation from the same reply
    /// type.
    /// </summary>
    private void OnGetPetEnterIncubationRoomRes(GameMsgBase msg)
    {
        GameMsg_S2C_PetEnterIncubationRoomRes RetMsg = (GameMsg_S2C_PetEnterIncubationRoomRes)msg;
        if (null != RetMsg)
        {
            switch ((ePetEnterIncubationRoomRes)RetMsg.m_nErrorCode)
            {
                case ePetEnterIncubationRoomRes.ePetEnterIncubationRoomRes_Ok: break;
                default: Debug.LogError("PetScene OnGetPetEnterIncubationRoomRes Error " + RetMsg.m_nErrorCode + "  " + (ePetEnterIncubationRoomRes)RetMsg.m_nErrorCode);
                    break;
            }
        }
        else
        {
            Debug.LogError("GameMsg_S2C_PetEnterIncubationRoomRes is null !!");
        }
    }

    /// <summary>
    /// On success it needs m_curEggInfo from the preview. It hides the previews, closes the shell,
    /// starts the countdown from the egg's hatch time, shows the hatching visuals, and advances the
    /// SpeedUpWord guide step with a broadcast. On any error the begin button and IsIncubating
    /// return to idle and a matching tip is shown; unknown codes are only logged.
    /// </summary>
    private void OnMsg_GetPetStartIncubationRes(GameMsgBase msg)
    {
        GameMsg_S2C_PetStartIncubationRes RetMsg = (GameMsg_S2C_PetStartIncubationRes)msg;
        if (RetMsg.m_nErrorCode == 0)
        {

            if (m_curEggInfo == null)
            {
                Debug.LogError("PetScene OnMsg_GetPetStartIncubationRes, Egg Info Can Not Be Null!");
                return;
            }

            SetHatchBeginBtnState(1);
            EnablePetHatchPayValuePreview(false);
            EnablePetHatchTimePreview(false);
            CloseHatchShell();

            SetHatchSpeedUpBtnState(0);

            IsIncubating = true;

            // m_nLastTime must be non-zero here so a speed-up click prices the remaining time
            // instead of showing the egg-shake guide.
            m_nLastTime = m_curEggInfo.m_nHatchTime;
            BeginTimer(m_curEggInfo.m_nHatchTime);
            EnablePetHatchTimeCountdown(true);
            EnablePetHatchingEffect(true);

            if (PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.SpeedUpWord))
            {
                Messenger.Broadcast("PetGuide_SpeedUpWord");
                PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.SpeedUpWord);
            }

        }
        else
        {
            SetHatchBeginBtnState(0);
            IsIncubating = false;
            switch ((ePetStartIncubationRes)RetMsg.m_nErrorCode)
            {
                case ePetStartIncubationRes.ePetStartIncubationRes_Incubating:
                    {
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pet_BeginHatch_Hatching"), null);
                    }
                    break;
                case ePetStartIncubationRes.ePetStartIncubationRes_NotFoundItem:
                case ePetStartIncubationRes.ePetStartIncubationRes_IsNotEgg:
                    {
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pet_BeginHatch_NoEgg"), null);
                    }
                    break;
                case ePetStartIncubationRes.ePetStartIncubationRes_NotEnoughMoney:
                    {
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pet_BeginHatch_NoMoney"), null);
                    }
                    break;
                case ePetStartIncubationRes.ePetStartIncubationRes_IncubatorLevelTooLow:
                    {
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pet_BeginHatch_LevelLow"), null);
                    }
                    break;
                default:
                    Debug.Log("PetScene OnMsg_GetPetStartIncubationRes,Error = " + (ePetStartIncubationRes)RetMsg.m_nErrorCode);
                    break;
            }
        }
    }

    /// <summary>
    /// Runs when an egg is chosen. It hides the previews and removes any shown pet and egg, then
    /// records the item and looks up its info by item type. A null item leaves the preview empty
    /// with m_curEggInfo null, so a begin-hatch click then does nothing.
    /// </summary>
    public IEnumerator InitEggPreview(CItemBase eggItem)
    {
        EnablePetHatchPayValuePreview(false);
        EnablePetHatchTimePreview(false);

        IEnumerator itor = DeletePetModel();
        while (itor.MoveNext())
        {
            yield return null;
        }

        itor = DeleteEggModel();
        while (itor.MoveNext())
        {
            yield return null;
        }

        m_curEggItem = eggItem;
        if (null != m_curEggInfo)
        {
            m_curEggInfo = null;
        }

        if (null != eggItem)
        {
            m_curEggInfo = LoveDance.Client.Data.StaticData.PetMgr.GetEggInfo(eggItem.ItemInfo.m_nType);

            if (null != m_curEggInfo)
            {
                // The price and time labels are filled before the model is created, so they show
                // while it loads.
                SetPetHatchPayValuePreview(m_curEggInfo.m_nHatchMoneyType, m_curEggInfo.m_nHatchMoneyCount);
                EnablePetHatchPayValuePreview(true);

                SetPetHatchTimePreview((int)m_curEggInfo.m_nHatchTime);
                EnablePetHatchTimePreview(true);

                itor = CreateEggModel(m_curEggInfo.m_strEggModelName);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                ShowPetGuide_BeginHatch();
            }
            else
            {
                Debug.LogError("PetScene InitEggPreview, No Pet Info");
            }
        }
    }

    /// <summary>
    /// Builds a display-only pet from the given fields; a missing image info is only logged and
    /// creation goes on. After the physics part loads, the pet moves to the Scene_UI layer and is
    /// placed at PetPos with an identity local transform.
    /// </summary>
    public IEnumerator CreatePetModel(uint petID, string petName, ushort typeID, byte nCurQlt)
    {
        PetImageInfo info = LoveDance.Client.Data.StaticData.PetMgr.GetPetImageInfoByTypeID(typeID);
        if (null == info)
        {
            Debug.Log("PetScene CreatePetModel, PetImageInfo can not be null. typeID = " + typeID);
        }

        PlayerPet tempPet = new PlayerPet();
        tempPet.m_nPetID = petID;
        tempPet.m_strPetName = petName;
        tempPet.m_nPetType = typeID;
        tempPet.m_nPetQlt = nCurQlt;

        m_petModel = Pet.CreatePetLogic(tempPet, CommonLogicData.MainPlayerID, false);

        IEnumerator itor = m_petModel.CreatePetPhysics();
        while (itor.MoveNext())
        {
            yield return null;
        }

        CommonFunc.SetLayer(m_petModel.gameObject, GameLayer.Scene_UI);
        m_petModel.transform.parent = m_Scene.PetPos.gameObject.transform;
        m_petModel.transform.localPosition = Vector3.zero;
        m_petModel.transform.localEulerAngles = new Vector3(0,0,0);
        m_petModel.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Waits for the pet's own destroy routine before clearing the field; does nothing when no pet
    /// is shown.
    /// </summary>
    public IEnumerator DeletePetModel()
    {
        if (null != m_petModel)
        {
            IEnumerator itor = m_petModel.DestroyPet();
            while (itor.MoveNext())
            {
                yield return null;
            }
            m_petModel = null;
        }

    }

    public void PlayEggAnimation()
    {
        if (null == m_Scene)
        {
            Debug.LogError("PetScene PlayEggAnimation,m_Scene can not be null.");
            return;
        }

        if (null == m_Scene.PetEggPos)
        {
            Debug.LogError("PetScene PlayEggAnimation,m_Scene.PetEggPos can not be null.");
            return;
        }

        Animation eggAnimation = m_Scene.PetEggPos.GetComponent<Animation>();
        if (null == eggAnimation)
        {
            Debug.LogError("PetScene PlayEggAnimation,Egg Animation can not be null.");
            return;
        }

        // The clip time goes back to 0 so the egg shake restarts from the beginning each time it
        // plays.
        eggAnimation[eggAnimation.clip.name].time = 0;
        eggAnimation.Play();
    }

    public void StopEggAnimation()
    {
        if (null == m_Scene)
        {
            Debug.LogError("PetScene PlayEggAnimation,m_Scene can not be null.");
            return;
        }

        if (null == m_Scene.PetEggPos)
        {
            Debug.LogError("PetScene PlayEggAnimation,m_Scene.PetEggPos can not be null.");
            return;
        }

        Animation eggAnimation = m_Scene.PetEggPos.GetComponent<Animation>();
        if (null == eggAnimation)
        {
            Debug.LogError("PetScene PlayEggAnimation,Egg Animation can not be null.");
            return;
        }

        // Animation.Stop does not rewind the transform, so the anchor's local position and
        // rotation are reset here.
        m_Scene.PetEggPos.transform.localPosition = Vector3.zero;
        m_Scene.PetEggPos.transform.localEulerAngles = Vector3.zero;

        eggAnimation.Stop();
    }

    /// <summary>
    /// On an error only a tip is shown and all state is kept. On success the room returns to idle:
    /// countdown and effect off, begin button set from the egg count, egg animation stopped and egg
    /// info cleared. Then the egg-to-pet swap runs.
    /// </summary>
    public void OnMsg_GetPetOpenEggRes(GameMsgBase msg)
    {
        GameMsg_S2C_PetOpenEggRes RetMsg = (GameMsg_S2C_PetOpenEggRes)msg;

        if (RetMsg.m_nErrorCode != 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pet_PetHatchOpenEggError"), null);
            Debug.Log("PetScene OnMsg_GetPetOpenEggRes Error = " + (ePetOpenEggRes)RetMsg.m_nErrorCode);
            return;
        }

        IsIncubating = false;
        EnablePetHatchTimeCountdown(false);
        EnablePetHatchingEffect(false);

        if (PetEggCount == 0)
        {
            SetHatchBeginBtnState(2);
        }
        else
        {
            SetHatchBeginBtnState(0);
        }
        StopEggAnimation();

        m_curEggInfo = null;

        // Started with StartCoroutine, because this handler is not itself an iterator.
        StartCoroutine(PlayOpenEgg(RetMsg.m_strPetDefaultName, RetMsg.m_nPetTypeID));
    }

    /// <summary>
    /// Opens the shell, waits for the egg model to be destroyed, then builds the pet with the main
    /// player's ID, the default name from the reply and quality 1.
    /// </summary>
    private IEnumerator PlayOpenEgg(string strPetName, ushort nTypeID)
    {
        OpenHatchShell();
        IEnumerator itor = null;
        itor = DeleteEggModel();
        while (itor.MoveNext())
        {
            yield return null;
        }

        itor = CreatePetModel(CommonLogicData.MainPlayerID, strPetName, nTypeID, 1);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public void TipsBoxResult_HatchPetYes()
    {
        GameMsg_C2S_PetStartIncubation msg = new GameMsg_C2S_PetStartIncubation();
        // Sends the previewed item's index, then waits until the start-incubation reply arrives.
        msg.m_nIndex = m_curEggItem.m_nIndex;
        NetworkMgr.SendMsg(msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_Pet_StartIncubationRes);
    }

    /// <summary>
    /// Sends the speed-up request with no wait; OnMsg_GetPetSpeedUpIncubationRes handles the reply.
    /// </summary>
    public void TipsBoxResult_SpeedUpYes()
    {
        GameMsg_C2S_PetIncubationSpeedUp msgToSend = new GameMsg_C2S_PetIncubationSpeedUp();
        NetworkMgr.SendMsg(msgToSend);
    }

    public void TipsBoxResult_SpeedUpNo()
    {
        ShowPetGuide_SpeedUp();
    }

    public void TipsBoxResult_LevelUpYes()
    {
        GameMsg_C2S_PetIncubatorLevelUp msgToSend = new GameMsg_C2S_PetIncubatorLevelUp();
        NetworkMgr.SendMsg(msgToSend);
    }

    /// <summary>
    /// Any item refresh can change the egg count, so the begin button is recomputed, but only while
    /// idle; during incubation it stays at 1.
    /// </summary>
    private void OnMsg_RefreshItem(GameMsgBase msg)
    {
        if (!m_isIncubating)
        {
            if (PetEggCount == 0)
            {
                SetHatchBeginBtnState(2);
            }
            else
            {
                SetHatchBeginBtnState(0);
            }
        }
    }

    /// <summary>
    /// Success ends the local timer and marks the egg ready (m_nLastTime 0, speed-up state 1), then
    /// plays the shake and shows the egg-shake guide.
    /// </summary>
    private void OnMsg_GetPetSpeedUpIncubationRes(GameMsgBase msg)
    {

        GameMsg_S2C_PetIncubationSpeedUpRes RetMsg = (GameMsg_S2C_PetIncubationSpeedUpRes)msg;

        if (RetMsg.m_nErrorCode == 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pet_PayHatchSpeedUpSuc"), null);
            IsIncubating = true;
            m_nLastTime = 0;

            SetHatchSpeedUpBtnState(1);
            EndTimer();
            PlayEggAnimation();
            ShowPetGuide_EggShake();
        }
        else
        {
            switch ((ePetIncubationSpeedUpRes)RetMsg.m_nErrorCode)
            {
                case ePetIncubationSpeedUpRes.ePetIncubationSpeedUpRes_NoEgg:
                    {
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pet_HatchSpeedUpNoEgg"), null);
                    }
                    break;
                case ePetIncubationSpeedUpRes.ePetIncubationSpeedUpRes_NotEnoughMoney:
                    {
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pet_HatchSpeedUpNoMoney"), null);
                    }
                    break;
                default:
                    Debug.Log("PetScene OnMsg_GetPetSpeedUpIncubationRes Error = " + (ePetIncubationSpeedUpRes)RetMsg.m_nErrorCode);
                    break;
            }
        }
    }

    /// <summary>
    /// Reply to the request sent by OnSelfTimer; only a finished answer switches the egg to ready.
    /// </summary>
    private void OnMsg_GetPetIncubationRequestRes(GameMsgBase msg)
    {
        GameMsg_S2C_PetIncubationRequestRes RetMsg = (GameMsg_S2C_PetIncubationRequestRes)msg;
        if (RetMsg.m_isFinished)
        {
            SetHatchSpeedUpBtnState(1);
            PlayEggAnimation();
        }
    }

    private void OnMsg_LevelUp(GameMsgBase msg)
    {
        GameMsg_S2C_PetIncubatorLevelUpRes RetMsg = (GameMsg_S2C_PetIncubatorLevelUpRes)msg;

        if (RetMsg.m_nErrorCode != 0)
        {
            switch ((ePetIncubatorLevelUpRes)RetMsg.m_nErrorCode)
            {
                case ePetIncubatorLevelUpRes.ePetIncubatorLevelUpRes_MaxLevel:
                    {
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pet_HatchLevelUpMaxError"), null);
                    }
                    break;
                case ePetIncubatorLevelUpRes.ePetIncubatorLevelUpRes_NotEnoughMoney:
                    {
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pet_HatchLevelUpNoMoney"), null);
                    }
                    break;
                default:
                    Debug.LogError("PetScene OnMsg_LevelUp,GetError = " + (ePetIncubatorLevelUpRes)RetMsg.m_nErrorCode);
                    break;
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pet_PayIncubationLevelUpSuc"), null);
            // The level is raised locally rather than read from the reply, then the model and
            // level-up button are refreshed.
            m_nIncubatorLevel++;
            SetHatchLevelModel(m_nIncubatorLevel);
            SetHatchLevelUpBtnState(m_nIncubatorLevel != LoveDance.Client.Data.StaticData.PetMgr.IncubatorMaxLevel);
        }
    }
    #endregion

    #region 币种转换文本框

    /// <summary>
    /// Formats a price through the tip table with two parameters, an empty first one and the
    /// amount; an unknown currency returns an empty string.
    /// </summary>
    private string SwitchPayStringByType(byte nPayType, uint nPayValue)
    {
        string payType = string.Empty;
        string[] pars = new string[2] { string.Empty, nPayValue.ToString() };
        
        switch ((Money_Type)nPayType)
        {
            case Money_Type.GoldCoin://金券
                {
                    payType = SystemTips.GetTipsContent("Goods_Pay_Show_Glod", pars);
                }
                break;
            case Money_Type.MB://MB
                {
                    payType = SystemTips.GetTipsContent("Goods_Pay_Show_MB", pars);
                }
                break;
            case Money_Type.MBbind://绑定MB
                {
                    payType = SystemTips.GetTipsContent("Goods_Pay_Show_MBbind", pars);
                }
                break;
            default:
                break;
        }

        return payType;
    }

    #endregion

    #region 倒计时相关

    /// <summary>
    /// Turns seconds into an absolute deadline; for example 600 seconds adds 600 × 10,000,000 =
    /// 6,000,000,000 ticks to the current time.
    /// </summary>
    private void BeginTimer(uint nTimeLen)
    {
        TimeSpan span = new TimeSpan(0, 0, (int)nTimeLen);
        m_nTargetTime = System.DateTime.Now.Ticks + span.Ticks;
        m_hasTimer = true;
    }

    /// <summary>
    /// m_nTargetTime is left as it is; only the flag and the shown countdown are reset.
    /// </summary>
    private void EndTimer()
    {
        m_hasTimer = false;
        SetPetHatchTimeCountDown(0);
    }
    #endregion

    #region Egg
    /// <summary>
    /// Any existing egg is destroyed first, so m_petEggModel never holds more than one egg. The new
    /// egg takes this object's layer and, after its physics part loads, is placed at PetEggPos with
    /// an identity local transform.
    /// </summary>
    public IEnumerator CreateEggModel(string modelName)
    {
        IEnumerator itor = DeleteEggModel();
        while (itor.MoveNext())
        {
            yield return null;
        }

        m_petEggModel = PetEgg.CreatePetEggLogic(modelName, false);

        m_petEggModel.gameObject.layer = gameObject.layer;

        itor = m_petEggModel.CreatePetEggPhysics(modelName);
        while (itor.MoveNext())
        {
            yield return null;
        }
        m_petEggModel.transform.parent = m_Scene.PetEggPos.gameObject.transform;
        m_petEggModel.transform.localPosition = Vector3.zero;
        m_petEggModel.transform.localEulerAngles = Vector3.zero;
        m_petEggModel.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Same pattern as DeletePetModel, applied to the egg.
    /// </summary>
    public IEnumerator DeleteEggModel()
    {
        if (null != m_petEggModel)
        {
            IEnumerator itor = m_petEggModel.DestroyPetEgg();
            while (itor.MoveNext())
            {
                yield return null;
            }

            m_petEggModel = null;
        }
    }
    #endregion

    #region 切换场景，进行清理

    /// <summary>
    /// Removes the listeners added in PlayerEnterScene and destroys any pet and egg models. The egg
    /// check uses Unity's object truthiness, so an egg that is already destroyed is skipped.
    /// </summary>
    public IEnumerator ClearPetScene()
    {
        Messenger.RemoveListener("PetGuide_FinishGoHatch", ShowPetGuide_GoIncubator);
        Messenger.RemoveListener("PetGuide_FinishLevelUpWord", ShowPetGuide_SpeedUp);
        Messenger.RemoveListener("PetGuide_EggShake", ShowPetGuide_EggShake);

        IEnumerator itor = null;
        if (null != m_petModel)
        {
            itor = m_petModel.DestroyPet();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        if (m_petEggModel)
        {
            itor = m_petEggModel.DestroyPetEgg();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    
    #endregion

    #region 时间处理

    /// <summary>
    /// Runs each frame from Update. Before the deadline it shows the remaining ticks. Once the
    /// deadline is reached it shows zero, asks the server whether hatching is finished, marks no
    /// time left and stops the timer, so the request goes out once per timer.
    /// </summary>
    private void OnSelfTimer()
    {
        if (!m_hasTimer)
        {
            return;
        }

        long curTickBase = DateTime.Now.Ticks;

        if (curTickBase >= m_nTargetTime)
        {
            SetPetHatchTimeCountDown(0);
            GameMsg_C2S_Pet_IncubationRequest msgToSend = new GameMsg_C2S_Pet_IncubationRequest();
            NetworkMgr.SendMsg(msgToSend);
            m_nLastTime = 0;
            m_hasTimer = false;
        }
        else
        {
            SetPetHatchTimeCountDown(m_nTargetTime - curTickBase);
        }
    }

    #endregion

    #region 帧循环函数
    void Update()
    {
        OnSelfTimer();
    }
    #endregion
}
