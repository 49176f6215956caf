/*
 * Drives the game settings panel. When shown, it loads each checkbox from PlayerSetting, restacks
 * the visible rows and rebuilds the cloth-effect dropdown. Local options such as fixed camera or
 * world-map effects are written straight to PlayerSetting by their handlers. Room invites and
 * location sharing go to the server as option-setting messages. A success reply sets the matching
 * checkbox, and a failure reply shows the server's error text. Dropdown rows call back into
 * RefreshClothEffectItem, which stores the chosen level and rebuilds the list around it.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.SystemSetting;

using LoveDance.Client.Data.Setting;
using LoveDance.Client.Logic;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Common.Messengers;

public class UIGameSetting_Control : NetMonoBehaviour
{
    [SerializeField]
    private UICheckboxExtern m_chkFixedCamera;
    [SerializeField]
    private UICheckboxExtern m_chkEmptyScene;
    [SerializeField]
    private UICheckboxExtern m_chkMoneyFirst;
    [SerializeField]
    private UICheckboxExtern m_chkAcceptInviteRoom;
    [SerializeField]
    private UICheckboxExtern m_chkAcceptInviteFriend;
    [SerializeField]
    private UICheckboxExtern m_chkAcceptInviteAskFor;
    [SerializeField]
    private UICheckboxExtern m_chkAcceptCustomaryGesture;
    [SerializeField]
    private UICheckboxExtern m_chkOpenLBS;

    [SerializeField]
    private UICheckboxExtern m_chkWorldMapEffect;
    [SerializeField]
    private UICheckboxExtern m_chkWorldMapGryo;

    [SerializeField]
    private UILabel m_lblShowText;

    [SerializeField]
    private GameObject m_ClothEffectItemPrefab;
    [SerializeField]
    private UISimpleGrid m_DropdownGrid;
    [SerializeField]
    private PlayMakerFSM m_FSMClothEffect;
    [SerializeField]
    private UIDraggablePanel m_DraggablePanel;

    [SerializeField]
    private List<GameObject> m_DragList;
    [SerializeField]
    private Transform mDragListDock;
    [SerializeField]
    private float mDragListHeight;

    DragpanelItemCache<UIGameSetting_ClothEffectItem> m_ItemCache;

	/// <summary>
	/// The handlers registered here are what set the room-invite and LBS checkboxes after a click,
	/// since those clicks only send a request.
	/// </summary>
	void Awake()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OptionSettingSuc, OnOptionSettingSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OptionSettingFail, OnOptionSettingFail);
	}

    public void ShowGameSetting(bool bShow)
    {
        gameObject.SetActive(bShow);
        if (bShow)
            InitData();
    }

    void InitData()
    {
        m_chkFixedCamera.CheckedInstantly = PlayerSetting.FixedCamera;
        m_chkEmptyScene.CheckedInstantly = PlayerSetting.EmptyScene;
        m_chkMoneyFirst.CheckedInstantly = PlayerSetting.MoneyFirst;

        // Server-held options sit in m_SomePlayerSetting, keyed by the byte value of
        // GameSettingType, with 0 meaning off and anything else on. A missing key only logs a
        // warning and leaves the checkbox as it was.
        if (!PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.AcceptInviteRoom))
            Debug.LogWarning("GameSetting init error: GameSettingType.AcceptInviteRoom");
        else
            m_chkAcceptInviteRoom.CheckedInstantly = PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.AcceptInviteRoom] == 0 ? false : true;

        // Entry 6 of m_DragList is hidden when the LBS function switch is off. The LBS checkbox is
        // set only when the switch is on and the key exists.
        bool bLbs = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LBS);
        m_DragList[6].SetActive(bLbs);
        if (bLbs && PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.LBS))
            m_chkOpenLBS.CheckedInstantly = PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.LBS] == 0 ? false : true;

        // Active rows are restacked downward from the dock, each mDragListHeight below the last,
        // so hidden rows leave no gap. Example: dock y 0, height 60, rows 0 to 5 and 7 active
        // gives y 0, -60, -120, -180, -240, -300, then -360 for row 7.
        Vector3 pos = mDragListDock.localPosition;
        for (int i = 0; i < m_DragList.Count; ++i)
        {
            if (m_DragList[i].activeSelf)
            {
                m_DragList[i].transform.localPosition = pos;
                pos.y -= mDragListHeight;
            }
        }

        RefreshClothEffectItem(PlayerSetting.ClothEffectLevel);

        m_chkWorldMapEffect.CheckedInstantly = PlayerSetting.ShowWorldMapSpecialEffect;
        m_chkWorldMapGryo.CheckedInstantly = PlayerSetting.OpenWorldMapGyro;

        // The scroll position is reset after the rows have been moved.
        m_DraggablePanel.ResetPosition();
    }

    /// <summary>
    /// 更新服饰特效滚动条
    /// </summary>
    public void RefreshClothEffectItem(int curLevel)
    {
        PlayerSetting.ClothEffectLevel = curLevel;
        // The item cache is created on the first refresh and reused afterwards.
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<UIGameSetting_ClothEffectItem>(m_ClothEffectItemPrefab, m_DropdownGrid);
        }
        m_ItemCache.ResetCache();
        var keyList = new List<string>
        {
            "highDisplay",
            "middleDisplay",
            "lowDisplay"
        };
        int nCount = keyList.Count;
        for (int index = 0; index < nCount; ++index)
        {
            string key = keyList[index];
            int clothEffectLevel = SystemSetting.GetClothEffectLevel(key);
            if (clothEffectLevel == -1)
            {
                continue;
            }
            // Labels come from tips keys built with the ClothEffect_ prefix, for example
            // ClothEffect_highDisplay.
            string settingLabel = SystemTips.GetTipsContent("ClothEffect_" + key);
            if (clothEffectLevel == curLevel)
            {
                m_lblShowText.text = settingLabel;
            }
            else
            {
                UIGameSetting_ClothEffectItem nClothEffectIt = m_ItemCache.OccupyItem();
                if (nClothEffectIt != null)
                {
                    nClothEffectIt.SetItemInfo(clothEffectLevel, settingLabel, this, m_FSMClothEffect);
                }
                else
                {
                    Debug.LogError("Can not create a cloth effect item.Level=" + key);
                }
            }
        }
        // If a main player exists, it applies the new level right away.
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer)
            mainPlayer.ChangeClothEffect();
    }
    #region  Checkbox Click
    void OnActivate_FixedCamera(bool bActivate)
    {
        PlayerSetting.FixedCamera = bActivate;
    }

    void OnActivate_EmptyScene(bool bActivate)
    {
        PlayerSetting.EmptyScene = bActivate;
    }

    void OnActivate_MoneyFirst(bool bActivate)
    {
        PlayerSetting.MoneyFirst = bActivate;
    }

    /// <summary>
    /// The checkbox is not changed here. The request carries the inverted current state, and the
    /// box changes only when OnOptionSettingSuc reports it.
    /// </summary>
    void OnClick_AcceptInviteRoom()
    {
        SendMsg_SetGameSetting(GameSettingType.AcceptInviteRoom, !m_chkAcceptInviteRoom.isChecked);
    }

    /// <summary>
    /// These three handlers only flip their checkbox; nothing here stores or sends that state.
    /// </summary>
    void OnClick_AcceptInviteFriend()
    {
        m_chkAcceptInviteFriend.CheckedGradually = !m_chkAcceptInviteFriend.isChecked;
    }

    void OnClick_AcceptInviteAskFor()
    {
        m_chkAcceptInviteAskFor.CheckedGradually = !m_chkAcceptInviteAskFor.isChecked;
    }

    void OnClick_CustomaryGesture()
    {
        m_chkAcceptCustomaryGesture.CheckedGradually = !m_chkAcceptCustomaryGesture.isChecked;
    }

    #endregion


    /// <summary>
    /// 请求修改游戏设置
    /// </summary>
    void SendMsg_SetGameSetting(GameSettingType gsType, bool bState)
    {
        // The option is sent as the setting type's byte value, and the state as 1 for on and 0 for
        // off.
        GameMSG_C2S_OptionSetting msg = new GameMSG_C2S_OptionSetting();
        if (msg != null)
        {
            msg.m_nOption = (byte)gsType;
            msg.m_bState = (byte)(bState ? 1 : 0);
            NetworkMgr.SendMsg(msg);
        }
    }

    void OnOptionSettingSuc(GameMsgBase msg)
    {
        // The checkbox takes the server's state byte, but only if the key already exists in
        // m_SomePlayerSetting. Other option types are ignored.
        GameMSG_S2C_OptionSettingSuc suc = (GameMSG_S2C_OptionSettingSuc)msg;
        if (suc != null)
        {
            GameSettingType type = (GameSettingType)suc.m_nOption;
            switch (type)
            {
                case GameSettingType.AcceptInviteRoom:
                    if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.AcceptInviteRoom))
                        m_chkAcceptInviteRoom.CheckedInstantly = suc.m_bState == 0 ? false : true;
                    break;
                case GameSettingType.LBS:
                    if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.LBS))
                        m_chkOpenLBS.CheckedInstantly = suc.m_bState == 0 ? false : true;
                    break;
            }
        }
    }

    /// <summary>
    /// The server's error text is shown in an OK tips box, and the checkbox keeps its earlier
    /// state.
    /// </summary>
    void OnOptionSettingFail(GameMsgBase msg)
    {
        GameMSG_S2C_OptionSettingFail fail = (GameMSG_S2C_OptionSettingFail)msg;
        if (fail != null)
        {
            TipsBoxMgr.ShowOKTipsBox(fail.m_strErr, null);
        }
    }

    /// <summary>
    /// A request is sent only when the new state differs from the stored LBS value. For example, a
    /// stored 1 with isChecked true sends nothing.
    /// </summary>
    void OnClick_ShareLocation(bool isChecked)
    {
        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.LBS))
        {
            bool currentState = PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.LBS] == 0 ? false : true;
            if (currentState != isChecked)
                SendMsg_SetGameSetting(GameSettingType.LBS, isChecked);
        }
    }

    void OnClick_WorldMapEffect(bool isChecked)
    {
        PlayerSetting.ShowWorldMapSpecialEffect = isChecked;

        // The change is applied at once only if the current scene has a WorldScene component.
        WorldScene scene = CSceneBehaviour.Current.GetComponent<WorldScene>();
        if (scene != null)
            scene.SetWorldMapSpecialEffect();
    }

    void OnClick_WorldMapGyro(bool isChecked)
    {
        PlayerSetting.OpenWorldMapGyro = isChecked;
        // Other listeners learn of the gyro change through the GYRO_STATE_CHANGE broadcast.
        Messenger<bool>.Broadcast(LogicMessager.GYRO_STATE_CHANGE, isChecked);
    }
}
