/*
 * Fills the personal board's dance group panel from the player's cached group data: a badge icon
 * loaded asynchronously, text labels, and a badge effect placed over the badge. The effect is
 * reloaded only when its ID changes, through a coroutine that shows the loading overlay.
 * ClearDanceGroupInfo stops that coroutine, hides the overlay if needed, destroys the effect and
 * releases the icon, so the next fill starts from nothing.
 */
using System;
using System.Collections;
using UnityEngine;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroup;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;

public class PersonalBoard_DanceGroupInfo : MonoBehaviour {

    [SerializeField]
    PersonalBoard_BoardControl m_BoardControl;

    [SerializeField]
    UITexture m_SpriteBadge;
    [SerializeField]
    Texture2D m_defaultTex;
    [SerializeField]
    UILabel m_LabelGroupId;
    [SerializeField]
    UILabel m_LabelGroupName;
    [SerializeField]
    UILabel m_LabelGroupDate;
    [SerializeField]
    UILabel m_LabelMyPosition;
    [SerializeField]
    UILabel m_LabelGroupLevel;
    [SerializeField]
    UILabel m_LabelMemberCount;
    [SerializeField]
    UILabel m_LabelGroupIntro;

    /// <summary>
    /// Group data the labels were filled from; set in InitDanceGroupInfo and nulled in
    /// ClearDanceGroupInfo.
    /// </summary>
    MyDanceGroupInfo m_DanceGroupInfo;


    /// <summary>
    /// Current badge effect, the effect ID it was loaded for (0 meaning none), and whether its load
    /// coroutine is running with the overlay shown.
    /// </summary>
    private EffectElemTuanhui m_EffectBase = null;
    private ushort m_nEffectType = 0;
    private bool m_bEffectLoading = false;

    /// <summary>
    /// Without a group or cached info nothing is changed, and the panel keeps whatever it showed
    /// before.
    /// </summary>
    public void InitDanceGroupInfo()
    {
        if (MyDanceGroupData.HasDanceGroup && MyDanceGroupData.m_MyGroupInfo != null)
        {
            m_DanceGroupInfo = MyDanceGroupData.m_MyGroupInfo;
            SetDanceGroupInfo();
        }
    }

    public void ClearDanceGroupInfo()
    {
        if (m_DanceGroupInfo != null)
        {
            // The release uses the same t_tuan_ name and callback as the load in
            // SetDanceGroupInfo.
            IconLoader.ReleaseTexture("t_tuan_" + m_DanceGroupInfo.m_nBadge.ToString(), LoadIconFinish);
        }
        StopAllCoroutines();
        // Stopping the coroutines can cut an effect load short before it hides the overlay, so the
        // overlay is hidden here instead.
        if (m_bEffectLoading)
        {
            m_bEffectLoading = false;
            LoadingControl.ShowLoading(false);
        }
        UnloadEffectSync(m_EffectBase);
        m_DanceGroupInfo = null;
        // Resetting the ID makes the next fill load the effect again.
        m_nEffectType = 0;
    }

    public void RefreshProfile()
    {
        m_LabelGroupIntro.text = m_DanceGroupInfo.m_strProfile;
    }

    /// <summary>
    /// Callback for the badge load; a missing texture leaves the previous badge and logs an error.
    /// </summary>
    void LoadIconFinish(string strIcon)
    {
        Texture texIcon = IconLoader.GetTexture(strIcon);
        if (texIcon != null)
        {
            m_SpriteBadge.mainTexture = texIcon;
        }
        else
        {
            Debug.LogError("PersonalBoard_DanceGroupInfo LoadIconFinish, there is no icon; " + strIcon);
        }
    }

    void SetDanceGroupInfo()
    {
        IconLoader.LoadTextureAsync("t_tuan_" + m_DanceGroupInfo.m_nBadge.ToString(), LoadIconFinish);
        m_LabelGroupId.text = m_DanceGroupInfo.m_nGroupID.ToString();
        m_LabelGroupName.text = m_DanceGroupInfo.m_strGroupName;
        // The creation time is converted from its 1970-based integer form and shown as
        // year-month-day.
        m_LabelGroupDate.text = CommonFunc.GetDateTimeByInt32From1970((int)m_DanceGroupInfo.m_nCreateTime).ToString("yyyy-MM-dd");
        m_LabelMyPosition.text = MyDanceGroupData.GetPositionTitle(MyDanceGroupData.m_MyPosition);
        m_LabelGroupLevel.text = "Lv "+m_DanceGroupInfo.m_nLevel.ToString();
        // Example: 12 members in the list and a maximum of 30 give "12/30".
        m_LabelMemberCount.text = MyDanceGroupData.m_DanceGroupMemberList.Count.ToString() + "/" + m_DanceGroupInfo.m_nMaxMemberCount.ToString();
        m_LabelGroupIntro.text = m_DanceGroupInfo.m_strProfile;
        // Example: with 5 recorded and the data still 5, the current effect is kept; with 0
        // recorded or a different ID, the old effect is removed and a new load starts.
        if (m_nEffectType == 0 || m_nEffectType != m_DanceGroupInfo.m_nEffect)
        {
            StopAllCoroutines();
            UnloadEffectSync(m_EffectBase);   
            m_EffectBase = new EffectElemTuanhui();
            m_EffectBase.tf = m_SpriteBadge.transform;
            // Places the effect slightly in front of the badge on z.
            m_EffectBase.Pos = m_EffectBase.tf.position + new Vector3(0, 0, -0.1f);

            StartCoroutine(LoadEffectPartAsyn(m_EffectBase, m_DanceGroupInfo.m_nEffect));
        }
    }

    /// <summary>
    /// The ID is recorded only when the effect info exists; a failed lookup leaves the previous
    /// value, so the next fill compares against that.
    /// </summary>
    IEnumerator LoadEffectPartAsyn(EffectBase effectBase, ushort effectId)
    {
        LoadingControl.ShowLoading(true);
        m_bEffectLoading = true;
        LoveDance.Client.Data.GeneEffect.CTuanhuiEffectInfo tempEffectInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.GetTuanhuiEffectInfoById(effectId);

        if (tempEffectInfo != null)
        {
            effectBase.EffectName = tempEffectInfo.m_name;

            IEnumerator itor =_LoadEffectAsync(effectBase);
            while (itor.MoveNext())
            {
                yield return null;
            }

            // 记录团徽的特效ID
            m_nEffectType = effectId;
        }

        m_bEffectLoading = false;
        LoadingControl.ShowLoading(false);
    }

    /// <summary>
    /// Waits for the effect asset, then instantiates it under the badge's parent at the stored
    /// position. It copies the root UI scale so the effect grows with the UI and moves it to the UI
    /// layer. A missing asset leaves EffectMain unset.
    /// </summary>
    private IEnumerator _LoadEffectAsync(EffectBase effectBase)
    {
        if (!String.IsNullOrEmpty(effectBase.EffectName))
        {
            IEnumerator itor = EffectLoader.LoadEffectSync(effectBase.EffectName);
            while (itor.MoveNext())
            {
                yield return null;
            }

            GameObject tempEffectAssect = EffectLoader.GetEffectSource(effectBase.EffectName);

            if (tempEffectAssect != null)
            {
                effectBase.EffectMain = (GameObject)GameObject.Instantiate(tempEffectAssect);
                effectBase.EffectMain.transform.parent = ((EffectElemTuanhui)effectBase).tf.parent;
                effectBase.EffectMain.transform.position = ((EffectElemTuanhui)effectBase).Pos;

                Vector3 tempScale = Vector3.one;
                //这里获取当前父类UI Scale，已解决UI变大时候特效不随着变化
                tempScale = CommonFunc.GetRootScale(effectBase.EffectMain.gameObject);
                effectBase.EffectMain.transform.localScale = tempScale;
                CommonFunc.SetLayer(effectBase.EffectMain, GameLayer.UI, true, GameLayer.NONE);
             
            }
        }
    }

    /// <summary>
    /// The instance is destroyed and its asset released only when both an effect name and a live
    /// instance exist.
    /// </summary>
    private void UnloadEffectSync(EffectBase effectBase)
    {
        if (effectBase != null)
        {
            if (!String.IsNullOrEmpty(effectBase.EffectName))
            {
                GameObject tempEffect = effectBase.EffectMain;
                if (tempEffect != null)
                {
                    effectBase.EffectMain = null;
                    //销毁对象
                    Destroy(tempEffect);
                    EffectLoader.ReleaseEffect(effectBase.EffectName);
                }
            }

            effectBase = null;
        }
    }

    /// <summary>
    /// Closes the board before opening the group window; does nothing when the player has no group.
    /// </summary>
    void OnClickDanceGroupBtn()
    {
        if (MyDanceGroupData.HasDanceGroup)
        {
            m_BoardControl.HideBoard();
            UIMgr.ShowUISync(UIFlag.UI_MyDanceGroup, null);
        }
    }
}
