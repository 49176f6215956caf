/*
 * Shows a captured photo with share buttons and saves it to disk. OnShowWnd takes a
 * CaptureDataBase from the window data. It reparents the buttons and photo under anchors chosen by
 * the capture orientation, scales the photo to the screen aspect, and writes it as PNG. The result
 * is reported in an Android toast, and the share buttons are hidden when the Share function switch
 * is off. Update and iTween fade the button panel out after six seconds without a touch, and a
 * press or a background click fades it back in. A share button sends the saved file path and
 * composed text to MainLogic.SharePhoto and closes the window. OnHideWnd releases the image and
 * the guide arrow.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Logic.Capture;
using System.IO;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Common;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Common.Messengers;
using GuideArrow = LoveDance.Client.Logic.GuideArrow;

public class CommunitySharingUI_Ctrl : UIWnd
{
    [SerializeField]
    private UITexture m_PhotoTexture;

    [SerializeField]
    private Transform m_BtnQzone;

    [SerializeField]
    private Transform m_BtnWeChat;

    [SerializeField]
    private Transform m_BtnSina;

    [SerializeField]
    private Transform m_BtnClose;

    [SerializeField]
    private Transform m_Background;

    [SerializeField]
    private UIPanel m_BtnPanel;

    /// <summary>
    /// Indexed by the integer value of the capture orientation; an index past the array or a null
    /// entry leaves every button under its current parent.
    /// </summary>
    [SerializeField]
    private ShareDock[] m_ShareDock = new ShareDock[4];

    /// <summary>
    /// With m_AspectHeight this is the reference size that AutoSetTextureScale fits the photo into.
    /// </summary>
    [SerializeField]
    private float m_AspectWidth = 800f;

    [SerializeField]
    private float m_AspectHeight = 480f;

    private CaptureDataBase m_CommunitySharingData;

    /// <summary>
    /// Set on each show and read by SharePhotoClick, so sharing points at the file most recently
    /// written.
    /// </summary>
    private string m_FilePathTemp = string.Empty;

    //自动隐藏相关
    private bool m_NeedHide;
    /// <summary>
    /// Measured with realtimeSinceStartup, so the hide countdown ignores Time.timeScale.
    /// </summary>
    private float m_TouchTime;
    private float m_NoTouchHideTime = 6f;
    /// <summary>
    /// Tracked so a fade-in can start from whatever alpha an interrupted fade-out had reached.
    /// </summary>
    private float m_CurPanelAlpha = 1f;

    void Update()
    {
        // Example: last touch at 10.0 s gives a hide at 16.0 s; clearing m_NeedHide first makes
        // the fade start only once per countdown.
        if (m_NeedHide && m_TouchTime + m_NoTouchHideTime <= Time.realtimeSinceStartup)
        {
            //隐藏
            m_NeedHide = false;
            // The fade-out always starts from 1, not from m_CurPanelAlpha.
            TweenPanel(1f, 0, 1);
        }
    }

    void TweenPanel(float from, float to, float duration)
    {
        // iTween.ValueTo calls OnUpdateAlpha on this gameObject by name each frame with the
        // interpolated value, so renaming that method silently stops the fade.
        Hashtable ht = new Hashtable();
        ht.Add("time", duration);
        ht.Add("from", from);
        ht.Add("to", to);
        ht.Add("onupdatetarget", gameObject);
        ht.Add("onupdate", "OnUpdateAlpha");
        iTween.ValueTo(gameObject, ht);
    }

    void OnUpdateAlpha(float value)
    {
        m_BtnPanel.alpha = value;
        m_CurPanelAlpha = value;
    }

    void OnClickBg()
    {
        ResetTouchTime();

        // Cancels a running fade-out so two tweens do not both write the panel alpha.
        iTween.Stop(gameObject);
        TweenPanel(m_CurPanelAlpha, 1f, 0.5f);
    }

    void ResetTouchTime()
    {
        m_TouchTime = Time.realtimeSinceStartup;
        m_NeedHide = true;
    }

    void Start()
    {
        GlobalFunc.SetFont(gameObject);

        UIEventListener.Get(m_BtnQzone.gameObject).onPress = OnPressBtn;
        UIEventListener.Get(m_BtnWeChat.gameObject).onPress = OnPressBtn;
        UIEventListener.Get(m_BtnSina.gameObject).onPress = OnPressBtn;
        UIEventListener.Get(m_BtnClose.gameObject).onPress = OnPressBtn;
    }

    /// <summary>
    /// A press cancels the pending hide and fades the panel in; the release restarts the six-second
    /// countdown.
    /// </summary>
    void OnPressBtn(GameObject go, bool pressed)
    {
        if (pressed)
        {
            m_NeedHide = false;
            TweenPanel(m_CurPanelAlpha, 1f, 0.5f);
        }
        else
        {
            ResetTouchTime();
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // With no ExData only the guide arrow, the countdown and the ready flag are updated, and
        // data from the previous show is kept.
        if (wndData != null && wndData.ExData != null)
        {
            // A direct cast, so ExData of another type throws InvalidCastException here.
            m_CommunitySharingData = (CaptureDataBase)wndData.ExData;
            // Docking runs before AutoSetTextureScale, so the scale is set on the photo after it
            // has moved under its orientation anchor.
            InitBtnPosition();

            if (m_CommunitySharingData.m_Texture != null)
            {
                m_PhotoTexture.gameObject.SetActive(true);
                m_PhotoTexture.mainTexture = m_CommunitySharingData.m_Texture;
                AutoSetTextureScale();

                // Assumes the capture texture is a Texture2D; these settings change how the scaled
                // photo is sampled and keep its edges from wrapping.
                Texture2D tex = (Texture2D)m_PhotoTexture.mainTexture;
                tex.filterMode = FilterMode.Trilinear;
                tex.anisoLevel = 4;
                tex.wrapMode = TextureWrapMode.Clamp;
            }
            else
            {
                m_PhotoTexture.gameObject.SetActive(false);
            }

            //显示图片同时保存图片
            m_FilePathTemp = m_CommunitySharingData.m_AbsoluteParentPath + m_CommunitySharingData.m_FileName;
            try
            {
                if (!Directory.Exists(m_CommunitySharingData.m_AbsoluteParentPath))
                {
                    Directory.CreateDirectory(m_CommunitySharingData.m_AbsoluteParentPath);
                }
                // If m_Texture is null the EncodeToPNG call throws, and the catch block reports a
                // failure.
                File.WriteAllBytes(m_FilePathTemp, m_CommunitySharingData.m_Texture.EncodeToPNG());

                // The toast is shown by calling a showToast method on the Unity player's current
                // Android activity, with the save folder passed into the tip text.
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("showToast", SystemTips.GetTipsContent("CapturePhoto_Tip_Suc", string.Empty, m_CommunitySharingData.m_AbsoluteParentPath));
                    }
                }
            }
            catch (System.Exception e)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("showToast", SystemTips.GetTipsContent("CapturePhoto_Tip_Fail"));
                    }
                }
                // The exception is logged after the failure toast, so the cause still reaches the
                // log.
                Debug.LogWarning("Save screenShot image failed." + e);
            }

            // All share buttons and their background are hidden when the Share switch is off.
            if (!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Share))
            {
                m_BtnQzone.gameObject.SetActive(false);
                m_BtnSina.gameObject.SetActive(false);
                m_BtnWeChat.gameObject.SetActive(false);
                m_Background.gameObject.SetActive(false);
            }
        }


        // m_bReadyShow is set last, after the photo, buttons and timer are set up.
        ShowNewGuideArrow();
        ResetTouchTime();
        m_bReadyShow = true;
    }

    void AutoSetTextureScale()
    {
        Vector3 scale = Vector3.one;
        // Example: 1280x720 gives x 1.6 and y 1.5, so scale.y becomes 480 and scale.x 1280*480/720
        // = 853.3; 960x720 gives x 1.2 and y 1.5, so scale.x becomes 800 and scale.y 600.
        float x = Screen.width / m_AspectWidth;
        float y = Screen.height / m_AspectHeight;
        if (x < y)
        {
            scale.x = m_AspectWidth;
            scale.y = Screen.height * scale.x / Screen.width;
        }
        else
        {
            scale.y = m_AspectHeight;
            scale.x = Screen.width * scale.y / Screen.height;
        }
        
        m_PhotoTexture.transform.localScale = scale;

        // For either vertical orientation the computed width and height are swapped.
        if (m_CommunitySharingData != null && m_CommunitySharingData.GetOrientation() == CaptureDataBase.TextureOrientation.DownVertical || m_CommunitySharingData.GetOrientation() == CaptureDataBase.TextureOrientation.UpVertical)
        {
            m_PhotoTexture.transform.localScale = new Vector3(scale.y, scale.x, 1);
        }
    }

    void InitBtnPosition()
    {
        if (m_CommunitySharingData != null)
        {
            // The orientation enum value selects the ShareDock entry; the same lookup is repeated
            // in ShowNewGuideArrow.
            int mode = (int)m_CommunitySharingData.GetOrientation();
            if (mode < m_ShareDock.Length && m_ShareDock[mode] != null)
            {
                ShareDock Dock_ = m_ShareDock[mode];

                Dock(m_BtnQzone, Dock_.m_DockQzone);
                Dock(m_BtnWeChat, Dock_.m_DockWeChat);
                Dock(m_BtnSina, Dock_.m_DockSina);
                Dock(m_BtnClose, Dock_.m_DockClose);
                Dock(m_PhotoTexture.transform, Dock_.m_DockPhotoTexture);
                Dock(m_Background, Dock_.m_DockBg);
            }
        }
    }

    /// <summary>
    /// Zeroing local position and rotation makes the child take the anchor's placement exactly.
    /// </summary>
    void Dock(Transform child, Transform parent)
    {
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.Euler(0, 0, 0);
    }

    public override void OnHideWnd()
    {
        if (m_CommunitySharingData != null) //合照会释放m_Texture
        {
            m_CommunitySharingData.ReleaseImage();
        }

        HideNewGuideArrow();

        base.OnHideWnd();
    }

    void OnCloseClickEvent()
    {
        // UIFlag.None means just close; otherwise the next UI is shown and this window's ID is
        // passed to UIMgr.ShowUISync.
        if (m_CommunitySharingData.m_NextShowUI == UIFlag.None)
        {
            UIMgr.HideUI(UIID);
        }
        else
        {
            UIMgr.ShowUISync(m_CommunitySharingData.m_NextShowUI, null, UIID);
        }
        
    }

    void OnQzoneClick()
    {
        SharePhotoClick(SharePlatform.Qzone);
    }

    void OnSinaClick()
    {
        SharePhotoClick(SharePlatform.SinaWeibo);
    }

    void OnWechatClick()
    {
        SharePhotoClick(SharePlatform.WeChat);
    }

    void SharePhotoClick(SharePlatform platform)
    {
        if (m_CommunitySharingData != null)
        {
            string content = GetShareContent(m_CommunitySharingData.m_ShareUI, platform);
            // The platform and share-UI flag are passed as the decimal strings of their enum
            // values.
            MainLogic.SharePhoto(m_FilePathTemp, content, ((int)platform).ToString(), ((int)m_CommunitySharingData.m_ShareUI).ToString());
        }
        else
        {
            Debug.LogWarning("Share photo failed.The photo data is null.");
        }

        // The window hides whether or not the share call was made.
        UIMgr.HideUI(UIID);
    }

    string GetShareContent(ShareUIFlag flag, SharePlatform platform)
    {
        // Starts from the system social share text, replaces it with the factory content for this
        // share UI when one exists, then appends the platform-specific text.
        string __content = SystemManager.SysMgr.m_strSocialShareText;

        IShareContent content = ShareContentFactory.GetShareContent(flag);
        if (content != null)
        {
            __content = content.GetContent();
        }

        __content += ShareContentMgr.GetContent(platform);

        return __content;
    }

    void ShowNewGuideArrow()
    {
        // The arrow appears only when the guide quest state is 4 and the step is GuidePhoto;
        // m_NeedHide is cleared so the buttons do not fade while the arrow points at close.
        if (NewGuideData.m_GuideQuestState == 4)
        {
            if (NeedShowGuide())
            {
                int mode = (int)m_CommunitySharingData.GetOrientation();
                if (mode < m_ShareDock.Length && m_ShareDock[mode] != null)
                {
                    m_NeedHide = false;
                    Transform node = m_ShareDock[(int)m_CommunitySharingData.GetOrientation()].m_NewGuideCloseDock;

                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(node, GuideArrow.GuideArrowDir.L2R);
                }
            }
        }
    }

    void HideNewGuideArrow()
    {
        if (NewGuideData.m_GuideQuestState == 4)
        {
            if (NeedShowGuide())
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
                // Broadcast after the arrow is detached so guide listeners can move on once this
                // window closes.
                Messenger.Broadcast("NewGuide_ShowGuideArrow_StudioClose");
            }
        }
    }

    bool NeedShowGuide()
    {
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuidePhoto)
        {
            return true;
        }
        return false;
    }

    [System.Serializable]
    class ShareDock
    {
        [SerializeField]
        public Transform m_DockQzone;
        [SerializeField]
        public Transform m_DockWeChat;
        [SerializeField]
        public Transform m_DockSina;
        [SerializeField]
        public Transform m_DockClose;
        [SerializeField]
        public Transform m_DockPhotoTexture;
        [SerializeField]
        public Transform m_NewGuideCloseDock;
        [SerializeField]
        public GuideArrow.GuideArrowDir m_GuideArrowDir;
        [SerializeField]
        public Transform m_DockBg;

    }
}
