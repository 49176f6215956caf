/*
 * Shows the encounter result window. OnShowWnd decodes each stored photo's bytes into a texture
 * kept in mShowTextureDic and fills the summary panel. If there are photos, it plays them one at a
 * time through a PlayMaker FSM before the summary is revealed; otherwise the summary appears at
 * once. When OnTweenSignEnd runs, it advances m_PhotoIndex and schedules either the next photo
 * event or the move to the summary. A 20-second countdown in Update, or the continue button, then
 * requests entry to the encounter room. OnHideWnd clears the widgets, destroys the decoded
 * textures and tears down the room data.
 */
using LoveDance.Client;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Capture;
using LoveDance.Client.Network.Encounter;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_EncounterReward_Ctrl : UIWnd
{
    [Serializable]
    public class PhotoInfo
    {
        [SerializeField]
        private GameObject m_Root;
        [SerializeField]
        private UITexture m_Texture;

        public void Show(bool isShow)
        {
            if(m_Root != null)
            {
                m_Root.SetActive(isShow);
            }
        }

        public void SetTexture(Texture2D tex)
        {
            if(m_Texture != null)
            {
                m_Texture.mainTexture = tex;
                // The sampling settings go on the texture object itself, so they affect every
                // widget that shares it.
                Texture2D texTure2D = (Texture2D)m_Texture.mainTexture;
                texTure2D.filterMode = FilterMode.Trilinear;
                texTure2D.anisoLevel = 4;
                texTure2D.wrapMode = TextureWrapMode.Clamp;
            }
        }

        public void SetTextureDepth(float zOrder)
        {
            if(m_Texture != null)
            {
                // Depth is set through local z. OnTweenSignEnd passes a value that drops by one
                // per photo, so each later photo gets a smaller z.
                var localPos = m_Texture.transform.localPosition;
                localPos.z = zOrder;
                m_Texture.transform.localPosition = localPos;
            }
        }
        
        public void Clear()
        {
            if(m_Texture != null)
            {
                m_Texture.mainTexture = null;
            }
        }
    }
    
    [SerializeField]
    private RewardUI_RewardList m_RewardList;
    [SerializeField]
    private UILabel m_LabelCountDown;
    [SerializeField]
    private UILabel m_LabelTogetherPhotoCount;
    [SerializeField]
    private PhotoInfo[] m_EncounterPhotos;

    [SerializeField]
    private PlayMakerFSM m_PhotoFsm;
    [SerializeField]
    private GameObject m_PhotoUI;
    [SerializeField]
    private UISprite m_SpriteSignBoy;
    [SerializeField]
    private UISprite m_SpriteSignGril;
    [SerializeField]
    private TweenScale m_TweenScaleBoy;
    [SerializeField]
    private TweenScale m_TweenScaleGirl;

    [SerializeField]
    private UITexture[] m_ShowTex;
    [SerializeField]
    private UILabel m_LabelStageName;

    [SerializeField]
    private UILabel m_PhotoUITogetherPhotoCount;

    [SerializeField]
    private TweenScale m_TweenMainUI;

    private bool mInQuiting = false;
    private int m_TogetherPhotoCount = 0;
    /// <summary>
    /// Seconds left before leaving for the room; reset to 20 when the summary appears.
    /// </summary>
    private float mWaitTime = 20;
    /// <summary>
    /// A 1-based index of the photo being played. It matches the "photochange_N" FSM event and slot
    /// m_EncounterPhotos[N-1].
    /// </summary>
    private int m_PhotoIndex = 1;
    /// <summary>
    /// Drops by one per finished photo: 10, 9, 8 and so on.
    /// </summary>
    private float m_TextureZOrder = 10;

    private Dictionary<int, Texture2D> mShowTextureDic = new Dictionary<int, Texture2D>();

    public override void OnShowWnd(WndData wndData)
    {
        foreach (var item in EncounterData.m_EncounterPhotoDataDic)
        {
            // LoadImage resizes the texture to the decoded image. On success, the texture is
            // compressed at lower quality; on failure, it is still stored under its key.
            Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            var isSuc = texture.LoadImage(item.Value.m_Bytes);
            if(isSuc)
            {
                texture.Compress(false);
            }
            else
            {
                Debug.LogError("Load image failed.");
            }
            mShowTextureDic.Add(item.Key, texture);
        }

        // Counted up again as each photo plays in SendPhotoEvent.
        m_TogetherPhotoCount = 0;

        InitMain();

        if(EncounterData.m_EncounterPhotoDataDic.Count > 0)
        {
            m_PhotoIndex = 1;
            InitPhoto();
        }
        else
        {
            ShowMainUI();
        }

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        ClearPhotoInfo();
        ClearShowPhoto();
        ReleasePhotoTexture();

        EncounterData.DestroyRoom();

        base.OnHideWnd();
    }

    void ClearPhotoInfo()
    {
        for (int i = 0; i < m_EncounterPhotos.Length; i++)
        {
            m_EncounterPhotos[i].Clear();
        }
    }

    void ReleasePhotoTexture()
    {
        foreach (var key in mShowTextureDic.Keys)
        {
            Texture2D tex = mShowTextureDic[key];
            Destroy(tex);
        }

        mShowTextureDic.Clear();
    }

    void InitPhoto()
    {
        ClearPhotoInfo();

        var count = m_EncounterPhotos.Length;
        for (int i = 0; i < count; i++)
        {
            m_EncounterPhotos[i].Show(false);
        }

        int index = 0;
        // Slots fill in the dictionary's enumeration order, and an entry without a texture still
        // uses up a slot, which stays hidden.
        foreach (var item in EncounterData.m_EncounterPhotoDataDic)
        {
            if (mShowTextureDic.ContainsKey(item.Key))
            {
                m_EncounterPhotos[index].Show(true);
                m_EncounterPhotos[index].SetTexture(mShowTextureDic[item.Key]);
            }

            index++;
        }

        // Sets the FSM's photo scale to 80% of the screen; for example, 1920x1080 gives (1536,
        // 864, 0).
        Vector3 scale = new Vector3(Screen.width * 0.8f, Screen.height * 0.8f);
        m_PhotoFsm.FsmVariables.GetFsmVector3("photoscale").Value = scale;
        SendPhotoEvent(m_PhotoIndex);
    }

    void ShowReward(List<LoveDance.Client.Network.RewardItemElem> reward, int money)
    {
        m_RewardList.InitItemList(reward, money);
    }

    void Update()
    {
        if (!mInQuiting)
        {
            mWaitTime -= Time.deltaTime;

            if (mWaitTime <= 0)
            {
                // GoToAmusement sets mInQuiting, so the room request is sent once and the
                // countdown stops.
                GoToAmusement();
            }
            else
            {
                // Shows whole seconds rounded up; for example, 19.3 seconds left displays as 20.
                int showTime = (int)mWaitTime + 1;
                SetRemaindTime(showTime);
            }
        }
    }

    void SetRemaindTime(float times)
    {
        if (times > 0)
        {
            // Splits the seconds into three two-digit fields. For example, 75 gives 0, 75/60 = 1
            // and 75%60 = 15, which displays as "00:01:15"; 20 displays as "00:00:20".
            int day = (int)(times % (3600 * 24)) / 3600;
            int hour = (int)(times % 3600) / 60;
            int min = (int)(times % 60);

            m_LabelCountDown.text = day.ToString("D2") + ":" + hour.ToString("D2") + ":" + min.ToString("D2");
        }
    }

    void OnContinueClickEvent()
    {
        GoToAmusement();
    }

    void GoToAmusement()
    {
        mInQuiting = true;

        GameMsg_C2S_EnterEncounterRoom openMsg = new GameMsg_C2S_EnterEncounterRoom();
        LoveDance.Client.Network.NetworkMgr.SendMsg(openMsg);
    }

    void OnShowSign()
    {
        m_TweenScaleBoy.Reset();
        m_TweenScaleGirl.Reset();

        m_TweenScaleBoy.Play(true);
        m_TweenScaleGirl.Play(true);
    }
    
    void OnTweenSignEnd()
    {
        // Moves the finished photo behind the next one and steps the index. With 3 photos, the
        // index goes 1, 2, 3, and reaching 4 triggers the summary after 2 seconds; otherwise the
        // next photo event follows after 1 second.
        m_EncounterPhotos[m_PhotoIndex - 1].SetTextureDepth(m_TextureZOrder);
        m_TextureZOrder--;

        m_PhotoIndex++;

        if (m_PhotoIndex > EncounterData.m_EncounterPhotoDataDic.Count)
        {
            StartCoroutine(PhotoToMainUI());
        }
        else
        {
            StartCoroutine(WaitSendPhotoEvent(m_PhotoIndex));
        }
    }

    IEnumerator WaitSendPhotoEvent(int index)
    {
        yield return new WaitForSeconds(1.0f);

        SendPhotoEvent(index);
    }

    void SendPhotoEvent(int index)
    {
        // Looks up the info by the 1-based index. With no info, both signs get the "none" sprite
        // and the two labels keep their previous text.
        var photoInfo = EncounterData.GetEncounterPhotoInfo(index);
        if(photoInfo != null)
        {
            m_SpriteSignBoy.spriteName = GetSpriteSignName(photoInfo.m_bMalePhoto, true);
            m_SpriteSignGril.spriteName = GetSpriteSignName(photoInfo.m_bFemalePhoto, false);
            
            m_LabelStageName.text = SystemTips.GetTipsContent("Encounter_StageName", new[]{ string.Empty, photoInfo.m_StageName});

            // A photo counts as taken together only when both the male and female flags are set.
            if(photoInfo.m_bFemalePhoto && photoInfo.m_bMalePhoto)
            {
                m_TogetherPhotoCount++;
            }
            m_PhotoUITogetherPhotoCount.text = SystemTips.GetTipsContent("Encounter_TogetherCount", new[]{ string.Empty, m_TogetherPhotoCount.ToString()});

        }
        else
        {
            m_SpriteSignBoy.spriteName = GetSpriteSignName(false, true);
            m_SpriteSignGril.spriteName = GetSpriteSignName(false, false);
        }

        // Signs and labels start hidden for each photo before the FSM event is sent.
        m_SpriteSignBoy.gameObject.SetActive(false);
        m_SpriteSignGril.gameObject.SetActive(false);

        m_LabelStageName.gameObject.SetActive(false);
        m_PhotoUITogetherPhotoCount.gameObject.SetActive(false);

        // For example, index 2 sends "photochange_2".
        string eventName = "photochange_" + index.ToString();
        m_PhotoFsm.SendEvent(eventName);
    }

    string GetSpriteSignName(bool isPhoto, bool isBoy)
    {
        if(isPhoto)
        {
            if(isBoy)
            {
                return "xiehou_logo_boy";
            }
            else
            {
                return "xiehou_logo_girl";
            }
        }
        else
        {
            return "xiehou_logo_none";
        }
    }

    void ClearShowPhoto()
    {
        for (int i = 0; i < m_ShowTex.Length; i++)
        {
            m_ShowTex[i].mainTexture = null;
        }
    }

    IEnumerator PhotoToMainUI()
    {
        yield return new WaitForSeconds(2.0f);

        ShowMainUI();
    }

    void ShowMainUI()
    {
        ClearPhotoInfo();

        m_PhotoUI.SetActive(false);
        // Restarts the full 20-second countdown when the summary appears, whatever time passed
        // during photo playback.
        mWaitTime = 20;
        mInQuiting = false;

        m_TweenMainUI.Reset();
        m_TweenMainUI.Play(true);
    }
    
    void InitMain()
    {
        int index = 0;
        foreach (var item in EncounterData.m_EncounterPhotoDataDic)
        {
            if(mShowTextureDic.ContainsKey(item.Key))
            {
                // Unlike InitPhoto, this shows every entry's slot even when it has no texture; the
                // remaining slots are hidden below.
                m_ShowTex[index].mainTexture = mShowTextureDic[item.Key];
            }
            m_ShowTex[index].gameObject.SetActive(true);
            index++;
        }
        for (; index < m_ShowTex.Length; index++)
        {
            m_ShowTex[index].gameObject.SetActive(false);
        }
        ShowReward(EncounterData.m_RewardList, 0);

        // Recomputes the together count from the full info list, separately from the running count
        // shown during playback.
        int togetherCount = 0;
        for (int i = 0; i < EncounterData.m_EncounterPhotoInfoList.Count; i++)
        {
            var photosInfo = EncounterData.m_EncounterPhotoInfoList[i];
            if(photosInfo != null
                && photosInfo.m_bMalePhoto
                && photosInfo.m_bFemalePhoto)
            {
                togetherCount++;
            }
        }
        m_LabelTogetherPhotoCount.text = togetherCount.ToString();
        
    }
}
