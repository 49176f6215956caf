/*
 * A single persistent instance, reached through static methods, places a screenshot button panel
 * at a caller's transform and drives one capture at a time. AttachPhotoCapture or
 * AttachPhotoCaptureCamera store the caller's callbacks, share flag and capture mode. A click or
 * AutoPhoto then starts a capture that reports back through OnStartPhotoCallback and
 * OnEndPhotoCallback. The start step shows the logo and blocking overlay and can park the panel
 * out of the shot. The end step undoes that, runs the caller's finish callback and plays the
 * capture effect, whose end event opens the community-sharing UI with the captured data.
 */
using UnityEngine;
using LoveDance.Client.Network;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Logic;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic.Share;
using LoveDance.Client.Logic.Capture;

public class PhotoCaptureControl : NetMonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroyEx. ShowPhotoEffect is the only static entry point that
    /// checks it for null, so the other static methods need this control to be loaded first.
    /// </summary>
    private static PhotoCaptureControl s_PhotoCapture = null;

    [SerializeField]
    private Transform m_PhotoCapturePanel = null;
    [SerializeField]
    private UISprite m_GameLogo = null;
    [SerializeField]
    private GameObject m_Blocking = null;
    [SerializeField]
    private UIImageButton m_PhotoIcon = null;
    [SerializeField]
    private GameObject m_ShareContent = null;
    [SerializeField]
    private UILabel m_LabelMbind = null;

    [SerializeField]
    private Animation m_CaptureEffect = null;
    [SerializeField]
    private GameObject m_AniCamera = null;

    /// <summary>
    /// When true, the panel moves to mOriPosition while the capture runs and returns to
    /// m_AttachDock afterwards.
    /// </summary>
    private bool m_NeedHideUI = false;
    /// <summary>
    /// Set only by Attach and cleared by Dettach. FinishPhoto reads its position whenever
    /// m_NeedHideUI is true.
    /// </summary>
    private Transform m_AttachDock = null;

    private StartPhotoCallback m_StartCB = null;  // 截屏按钮刚按下面回调 - 相机抓图之前
    private FinishPhotoCallback m_FinishCB = null;  // 截图完毕回调 - 已截图完成，编辑窗口打开之前
 
    /// <summary>
    /// One-shot callback: the next click invokes it with m_ButtonCBParam and then clears both.
    /// </summary>
    private ButtonClickCallback m_ButtonCB = null;
    private object m_ButtonCBParam = null;

    /// <summary>
    /// World position of the panel recorded in Awake, before any Attach moves it. Dettach restores
    /// it, and a hide-UI capture parks the panel here.
    /// </summary>
    private Vector3 mOriPosition = Vector3.zero;
    /// <summary>
    /// A new instance is built on each AttachCaptureCamera call and is only used when the mode is
    /// ROLECompound.
    /// </summary>
    private RoleCompoundData m_RoleCompoundData = null;
    
    /// <summary>
    /// Copied onto the capture data in OnStartPhotoCallback so the sharing step knows which share
    /// UI applies.
    /// </summary>
    private ShareUIFlag m_ShareUIFlag = ShareUIFlag.None;

    /// <summary>
    /// Filled by OnEndPhotoCallback and handed to the sharing UI only when the effect animation
    /// ends.
    /// </summary>
    private CaptureDataBase m_TempCaptureData = null; // 临时的截图文件数据

    public enum CaptureType
    {
        NORMAL,
        ROLECompound,
    }

    /// <summary>
    /// Chooses the capture path in OnClickPhotoBtn; AutoPhoto ignores it and always uses
    /// CaptureData.
    /// </summary>
    private CaptureType m_CaptureType = CaptureType.NORMAL;

    /// <summary>
    /// Registers the instance, keeps it across scene loads, hides the overlay widgets and records
    /// the panel's resting position. It also listens for the broadcast message so other code can
    /// play the capture effect.
    /// </summary>
    void Awake()
    {
        s_PhotoCapture = this;
        DontDestroyOnLoad(gameObject);
        m_GameLogo.gameObject.SetActive(false);
        m_Blocking.gameObject.SetActive(false);
        GlobalFunc.SetFont(gameObject);
        mOriPosition = m_PhotoCapturePanel.position;

        m_AniCamera.SetActive(false);

        Messenger.AddListener("PHOTOCAPTURE_SHOW_EFFECT", _ShowCaptureEffect);
    }

	void Start () 
    {
        // Swaps the logo sprite for one specific platform value only.
        if (GlobalValue.s_Platform == Platform_Type.KUGOU)
        {
            m_GameLogo.atlas = CommonUI.AtlasTexture4;
            m_GameLogo.spriteName = "logo_jietu_1";
            GlobalFunc.SpriteScale(CommonUI.AtlasTexture4, "logo_jietu_1");
        }

        // Both share-result messages only refresh the reward label and its visibility.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ActivitySocialShare, OnSocialShare);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SocialShare, OnSocialShare);
        
        AddNoticer();
	}

    // ---------------------------------------------
    // 动画播放
    // ---------------------------------------------
    private void AddNoticer()
    {
        // The null check means repeated calls do not add a second noticer or a duplicate event.
        // The event time equals the clip length, so OnAniEnd fires when the effect finishes, with
        // this gameObject bound as the receiver.
        CAniEventNoticer noticer = m_CaptureEffect.gameObject.GetComponent<CAniEventNoticer>();
        if (noticer == null)
        {
            noticer = m_CaptureEffect.gameObject.AddComponent<CAniEventNoticer>();
            noticer.Bind(m_CaptureEffect, gameObject);

            //动画播放完成
            AnimationEvent ev = new AnimationEvent();
            ev.time = m_CaptureEffect.clip.length;
            ev.functionName = "OnAniEnd";
            noticer.AddAniEvent(m_CaptureEffect.clip.name, ev);
        }
    }

    /// <summary>
    /// Opening the sharing UI here, rather than in FinishPhoto, delays it until the effect has
    /// finished playing.
    /// </summary>
    private void OnAniEnd(AnimationEvent e)
    {
        m_AniCamera.SetActive(false);
        UIMgr.ShowUISync(UIFlag.UI_CommunitySharing, m_TempCaptureData);
    }

    void OnSocialShare(GameMsgBase msg)
    {
        ShowMBind();
    }
    /// <summary>
    /// Scales only x and y; z stays 1, so a value of 0.8 gives (0.8, 0.8, 1).
    /// </summary>
    public static void ChangeScale(float scale)
    {
        s_PhotoCapture.ToScale(scale);
    }
    /// <summary>
    /// Stores the one-shot button callback, then follows the same path as the shorter overload.
    /// </summary>
    public static void AttachPhotoCapture(Transform parentNode,
                                        bool hideUI,
                                        StartPhotoCallback startCB,
                                        FinishPhotoCallback finishCB,
                                        ButtonClickCallback buttonCB,
                                        object buttonCBParam,
                                        ShareUIFlag shareUIFlag)
    {
        s_PhotoCapture.m_ButtonCB = buttonCB;
        s_PhotoCapture.m_ButtonCBParam = buttonCBParam;
        AttachPhotoCapture(parentNode, hideUI, startCB, finishCB, shareUIFlag);
    }
    public static void AttachPhotoCapture(Transform parentNode, bool hideUI = false, StartPhotoCallback startCB = null, FinishPhotoCallback finishCB = null, ShareUIFlag shareUIFlag= ShareUIFlag.None)
    {
        s_PhotoCapture.m_ShareUIFlag = shareUIFlag;

        s_PhotoCapture.Attach(parentNode, hideUI, startCB, finishCB);
    }
    public static void DettachPhotoCapture()
    {
        s_PhotoCapture.Dettach();
    }

    // 角色合照相机截图
    public static void AttachPhotoCaptureCamera(Transform parentNode,
                                                Camera showCamera,
                                                Vector3 roleCamTopLeft,
                                                Vector3 roleCamBottomRight,
                                                StartPhotoCallback startCB,
                                                FinishPhotoCallback finishCB,
                                                ShareUIFlag shareUIFlag,
                                                string aniName = "")
    {
        // Mode, role data and callbacks are set first, then the share flag; both are in place
        // before any click reads them.
        s_PhotoCapture.AttachCaptureCamera(parentNode, showCamera, roleCamTopLeft, roleCamBottomRight, startCB, finishCB, aniName);
        s_PhotoCapture.m_ShareUIFlag = shareUIFlag;
    }


    public static void AutoPhoto()
    {
        s_PhotoCapture.OnAutoPhoto(UIFlag.None);
    }

    public static void AutoPhoto(UIFlag nextToUI)
    {
        s_PhotoCapture.OnAutoPhoto(nextToUI);
    }

    public static void SetPhotoIcon(string spriteName)
    {
        s_PhotoCapture._SetPhotoIcon(spriteName);
    }

    public static void ShowPhotoEffect()
    {
        if (s_PhotoCapture != null)
        {
            s_PhotoCapture._ShowCaptureEffect();
        }
    }

    /// <summary>
    /// Mirrors Awake: clears the static instance and removes the message listener added there.
    /// </summary>
    public override void OnDestroyEx()
    {
        s_PhotoCapture = null;

        Messenger.RemoveListener("PHOTOCAPTURE_SHOW_EFFECT", _ShowCaptureEffect);
    }

    private void ToScale(float scale)
    {
        m_PhotoCapturePanel.transform.localScale = new Vector3(scale, scale, 1f);
    }

    // 截屏 游戏内调用截屏用 - 内部参数 - 截屏触发按钮位置
    private void Attach(Transform trans, bool hideUI, StartPhotoCallback startCB, FinishPhotoCallback finishCB)
    {
        // Clears the shared extra data, switches to normal mode, moves the panel onto the dock,
        // stores the hide flag and callbacks, then refreshes the share reward display.
        ShareData.ExData = string.Empty;
        m_CaptureType = CaptureType.NORMAL;
        
        m_PhotoCapturePanel.position = trans.position;

        m_NeedHideUI = hideUI;

        m_AttachDock = trans;
        
        m_StartCB = startCB;

        m_FinishCB = finishCB;


        ShowMBind();
    }

    private void Dettach()
    {
        // Leaves m_CaptureType, m_ShareUIFlag and any pending m_ButtonCB unchanged.
        m_PhotoCapturePanel.position = mOriPosition;

        m_NeedHideUI = false;
        m_AttachDock = null;

        m_StartCB = null;
        m_FinishCB = null;
    }

    private void AttachCaptureCamera(Transform trans, Camera showCamera, Vector3 roleCamTopLeft, Vector3 roleCamBottomRight, StartPhotoCallback startCB, FinishPhotoCallback finishCB, string aniName)
    {
        ShareData.ExData = string.Empty;
        // Does not touch m_NeedHideUI or m_AttachDock, so those keep whatever the last Attach or
        // Dettach left.
        m_CaptureType = CaptureType.ROLECompound;
        m_PhotoCapturePanel.position = trans.position;
        m_RoleCompoundData = new RoleCompoundData();
        m_RoleCompoundData.Init(showCamera, roleCamTopLeft, roleCamBottomRight, aniName);

        m_StartCB = startCB;
        m_FinishCB = finishCB;

        ShowMBind();
    }


    /// <summary>
    /// In role mode, no capture starts unless both the role data and the main player exist. The
    /// button callback and quest broadcast below still run either way.
    /// </summary>
    private void OnClickPhotoBtn()
    {
        if (m_CaptureType == CaptureType.NORMAL)
        {
            CaptureData.CaptureImage(OnStartPhotoCallback, OnEndPhotoCallback, UIFlag.None);
        }
        else
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (m_RoleCompoundData != null && player != null)
            {
                ShareInfo info = new ShareInfo();

                info.PlayerTran = player.transform;
                info.RoleBody = player.RoleBody;
                info.CurrentPlayerLayer = player.m_CurrentPlayerLayer;
                info.UIRoleCamera = player.UIRoleCamera;
                info.IsBoy = player.RoleAttr.IsBoy;
                m_RoleCompoundData.CaptureImage(OnStartPhotoCallback, OnEndPhotoCallback, info);
            }
        }

        if (m_ButtonCB != null)
        {
            m_ButtonCB(m_ButtonCBParam);
            m_ButtonCB = null;
            m_ButtonCBParam = null;
        }

        // Reports the photograph-success quest function in DONT_REQUIRE_LISTENER mode.
        Messenger<uint>.Broadcast("QuestFunction", (uint)LoveDance.Client.Data.Quest.CompleteUseFunction.UF_PhotographSuccess, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    // 供外部调用 - 立即完成截屏动作 - 完成后部会自动打开社区分享 - 若带参数 则完成后同时再打开该参数指定的界面
    private void OnAutoPhoto(UIFlag nextToUI)
    {
        // Always takes the normal capture path and passes nextToUI on to CaptureData.
        CaptureData.CaptureImage(OnStartPhotoCallback, OnEndPhotoCallback, nextToUI);
    }

    // 执行完截屏提后调用回调 - 执行到此时已完成截屏并截取的图片已存在内存中(m_CaptureData)
    private void OnEndPhotoCallback(CaptureDataBase data)
    {
        // The data must be stored before FinishPhoto, because the effect it starts ends in
        // OnAniEnd, which reads this field.
        m_TempCaptureData = data;

        FinishPhoto();
    }

    // 执行截屏之前的回调
    private void OnStartPhotoCallback(CaptureDataBase data)
    {
        // The overlay goes on before the image is grabbed, so the logo and blocking layer are part
        // of the shot. A null data object skips only the flag copy.
        m_GameLogo.gameObject.SetActive(true);
        m_Blocking.gameObject.SetActive(true);

        if (data != null)
        {
            data.m_ShareUI = m_ShareUIFlag;
        }


        // In this mode "hiding" means moving the panel back to its resting position, not
        // deactivating it.
        if (m_NeedHideUI)
        {
            m_PhotoCapturePanel.position = mOriPosition;
        }

        if (m_StartCB != null)
        {
            m_StartCB();
        }
    }

    // 完成截图，执行到此时已完成截屏并截取的图片已存在内存中(m_CaptureData)
    void FinishPhoto()
    {
        // Reverses OnStartPhotoCallback, then runs the caller's finish callback before the effect
        // starts.
        m_GameLogo.gameObject.SetActive(false);
        m_Blocking.gameObject.SetActive(false);

        if (m_NeedHideUI)
        {
            m_PhotoCapturePanel.position = m_AttachDock.position;
        }

        if (m_FinishCB != null)
        {
            m_FinishCB();
        }

        _ShowCaptureEffect();
    }

    private void _SetPhotoIcon(string spriteName)
    {
        // Giving all three states the same sprite keeps the button looking the same when hovered
        // or pressed. MakePixelPerfect resizes the widget to the new sprite, and the collider is
        // then refit to that size.
        m_PhotoIcon.normalSprite = spriteName;
        m_PhotoIcon.hoverSprite = spriteName;
        m_PhotoIcon.pressedSprite = spriteName;

        m_PhotoIcon.target.spriteName = spriteName;
        m_PhotoIcon.target.MakePixelPerfect();

        NGUITools.AddWidgetCollider(m_PhotoIcon.gameObject);
    }


    private void _ShowCaptureEffect()
    {
        // The effect camera stays on until OnAniEnd turns it off.
        m_AniCamera.SetActive(true);
        m_CaptureEffect.Play();
    }

    private void ShowMBind()
    {
        // Share content shows only if the share function switch is on and the share state for
        // ShareUIFlag.None allows it. The label is updated either way, so a reward of 20 reads
        // "+20".
        bool bShow = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Share) &&
                    ShareData.GetShareState(ShareUIFlag.None);
        m_ShareContent.SetActive(bShow);
        m_LabelMbind.text = "+" + SystemManager.SysMgr.m_nSocialShareRewardBindMCoin.ToString();
    }

    // 执行截屏按钮单击松开后，截屏之前的外部回调
    public delegate void StartPhotoCallback();
    // 执行截图完成之后的外部回调
    public delegate void FinishPhotoCallback();

    public delegate void ButtonClickCallback(object obj);

}
