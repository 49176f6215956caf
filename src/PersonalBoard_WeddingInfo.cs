/*
 * Fills the personal board's couple panel for the main player. It shows names on the left and
 * right, the dates the couple formed and married, intimacy, two fixed background textures and the
 * icon of the equipped wedding ring. InitWeddingInfo writes the labels from CoupleData, starts
 * InitWedding to load the background textures through UIWndLoader, and calls RefreshRing, which
 * requests the ring icon from IconLoader and receives it in LoadRingTexFin. ClearWeddingInfo stops
 * loading and releases the ring icon. ClearWeddingTex releases the background textures so the next
 * InitWeddingInfo loads them again. The separate button hides the board and opens either the
 * divorce window or the couple-separation window.
 */
using System.Collections;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.SystemSetting;
using UnityEngine;

/// <summary>
/// 婚戒展示控制类
/// </summary>
public class PersonalBoard_WeddingInfo:MonoBehaviour
{
    [SerializeField]
    private PersonalBoard_BoardControl m_BoardControl = null;

    [SerializeField]
    private PersonalBoard_WeddingRingControl m_RingControl = null;

    [SerializeField]
    private GameObject m_GoExtra = null;

    [SerializeField]
    private UILabel m_LabelLeftName = null;

    [SerializeField]
    private UILabel m_LabelRightName = null;

    [SerializeField]
    private UILabel m_LabelIntimacy = null;

    [SerializeField]
    private UILabel m_LabelCoupleDate = null;

    [SerializeField]
    private UILabel m_LabelWeddingDate = null;

    [SerializeField]
    private UITexture m_TextureRing = null;

    [SerializeField]
    private UITexture m_TextureBack = null;

    [SerializeField]
    private UITexture m_TextureRight = null;

    /// <summary>
    /// Set as soon as either background texture loads; while true, InitWedding loads nothing, so
    /// only ClearWeddingTex makes the textures load again.
    /// </summary>
    private bool m_bLoadTexture = false;

    private string m_strBackTextureName = "grxx_ql";

    private string m_strRightTextureName = "grxx_xy";

    /// <summary>
    /// Item type of the ring whose icon was last requested; 0 means none, which makes RefreshRing
    /// request an icon.
    /// </summary>
    private uint m_nRingType = 0;

    /// <summary>
    /// Icon key reported by LoadRingTexFin; ReleaseRing does nothing while it is empty, so an icon
    /// requested but not yet delivered is not released or reset.
    /// </summary>
    private string m_strRingTexName = string.Empty;

    /// <summary>
    /// 初始化婚戒
    /// </summary>
    public void InitWeddingInfo()
    {
        m_GoExtra.SetActive(true);

        PlayerBase mainPlayer = CommonLogicData.MainPlayer;

        if(mainPlayer != null && mainPlayer.RoleAttr != null)
        {
            // A male result puts the player's name on the right and the partner's on the left, a
            // female result the reverse; neither label changes when the player or its attributes
            // are missing.
            Sex_Type roleType = GetPlayerSexType(mainPlayer);

            if (roleType == Sex_Type.Male)
            {
                m_LabelRightName.text = mainPlayer.RoleAttr.RoleName;
                m_LabelLeftName.text = CoupleData.m_MyCoupleInfo.m_CoupleName;
            }
            else if (roleType == Sex_Type.Female)
            {
                m_LabelRightName.text = CoupleData.m_MyCoupleInfo.m_CoupleName;
                m_LabelLeftName.text = mainPlayer.RoleAttr.RoleName;
            }
        }

        // 恋爱日期
        m_LabelCoupleDate.text = CommonFunc.GetDateTimeByUnsignedInt32From1970(CoupleData.m_MyCoupleInfo.m_CoupleDate).ToString("yyyy-MM-dd");

        // 结婚日期
        if(CoupleData.m_MyCoupleInfo.m_HasMarried)
        {
            // Dates are stored as unsigned 32-bit values, turned into a DateTime by CommonFunc and
            // printed as year-month-day.
            m_LabelWeddingDate.text = CommonFunc.GetDateTimeByUnsignedInt32From1970(CoupleData.m_MyCoupleInfo.m_WeddingDate).ToString("yyyy-MM-dd");
        }
        else
        {
            // Placeholder while the couple has not married.
            m_LabelWeddingDate.text = "-----";
        }

        // 亲密度
        m_LabelIntimacy.text = CoupleData.m_MyCoupleInfo.m_Intimacy.ToString();

        // Started by name so that StopCoroutine with the same name can end a load still running
        // from an earlier call; Unity's string overload only stops coroutines that were started by
        // name.
        StopCoroutine("InitWedding");
        StartCoroutine("InitWedding");

        RefreshRing();
    }

    /// <summary>
    /// 清空婚戒
    /// </summary>
    public void ClearWeddingInfo()
    {
        m_GoExtra.SetActive(false);

        // Ends InitWedding mid-load; background textures already assigned stay until
        // ClearWeddingTex.
        StopAllCoroutines();
        ReleaseRing();
        m_RingControl.OnHideRingList();
    }

    public void ClearWeddingTex()
    {
        // Reset first so the next InitWedding loads both textures again.
        m_bLoadTexture = false;

        m_TextureBack.mainTexture = null;
        m_TextureBack.gameObject.SetActive(false);
        m_TextureRight.mainTexture = null;
        m_TextureRight.gameObject.SetActive(false);

        UIWndLoader.ReleaseTexture(m_strBackTextureName);
        UIWndLoader.ReleaseTexture(m_strRightTextureName);
    }

    /// <summary>
    /// 加载帖图
    /// </summary>
    /// <returns></returns>
    IEnumerator InitWedding()
    {
        IEnumerator itor = null;

        // The two textures load one after the other, each inner iterator stepped once per frame; a
        // later call that finds the flag already set loads neither.
        if (!m_bLoadTexture)
        {
            itor = LoadTexture(m_TextureBack, m_strBackTextureName);
            while (itor.MoveNext())
            {
                yield return null;
            }

            itor = LoadTexture(m_TextureRight, m_strRightTextureName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    private IEnumerator LoadTexture(UITexture tex, string texName)
    {
        // Steps UIWndLoader's loader to its end, one step per frame, then fetches the texture; the
        // UITexture is shown only when a texture comes back, otherwise it is left as it was.
        if (!string.IsNullOrEmpty(texName))
        {
            IEnumerator itor = UIWndLoader.LoadTexture(texName);
            while (itor.MoveNext())
            {
                yield return null;
            }

            Texture tempTex = UIWndLoader.GetTexture(texName);
            if(tempTex != null)
            {
                m_bLoadTexture = true;

                tex.gameObject.SetActive(true);
                tex.mainTexture = tempTex;
            }
        }
    }

    /// <summary>
    /// 刷婚戒
    /// </summary>
    private void RefreshRing()
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;

        if (mainPlayer != null &&
            mainPlayer.RoleItem != null)
        {
            CEquipItem ringItem = (CEquipItem)mainPlayer.RoleItem.GetItemByPos(Item_Column.ItemPlayerColumn_WeddingRing, 0);

            if (ringItem != null)
            {
                m_TextureRing.gameObject.SetActive(true);

                // A new icon is requested only when no type is recorded or the equipped ring's
                // type differs, so re-opening with the same ring keeps the current icon. Example:
                // recorded 0, ring type 5 gives release, record 5, request.
                if (m_nRingType == 0 || m_nRingType != ringItem.ItemInfo.m_nType)
                {
                    ReleaseRing();

                    m_nRingType = ringItem.ItemInfo.m_nType;

                    string iconName = ringItem.m_ItemInfo.m_strIcon;

                    // LoadRingTexFin runs when the icon arrives; the same callback is later passed
                    // to ReleaseTexture in ReleaseRing.
                    IconLoader.LoadTextureAsync(iconName, LoadRingTexFin);
                }
            }
            else
            {
                // An empty slot 0 of the wedding-ring column hides the ring; with no RoleItem
                // nothing changes.
                m_TextureRing.gameObject.SetActive(false);
            }
        }
    }

    private void ReleaseRing()
    {
        if(!string.IsNullOrEmpty(m_strRingTexName))
        {
            IconLoader.ReleaseTexture(m_strRingTexName, LoadRingTexFin);

            m_TextureRing.mainTexture = null;
            m_TextureRing.gameObject.SetActive(false);

            m_strRingTexName = string.Empty;
            // Clearing the type makes the next RefreshRing request an icon even for the same ring.
            m_nRingType = 0;
        }
    }

    private void LoadRingTexFin(string strKey)
    {
        Texture ringTex = IconLoader.GetTexture(strKey);
        // The key is stored even when no texture was found, so ReleaseRing still releases it.
        m_strRingTexName = strKey;

        if (ringTex != null)
        {
            m_TextureRing.mainTexture = ringTex;
            // Scale comes from CommonFunc.GetTextureScale for this texture.
            m_TextureRing.transform.localScale = CommonFunc.GetTextureScale(ringTex);

            m_TextureRing.gameObject.SetActive(true);
        }
        else
        {
            m_TextureRing.gameObject.SetActive(false);

            Debug.Log("PersonalBoard_WeddingInfo.LoadRingTexFin, there is no texture : " + strKey);
        }
    }

    private void OnClickSeparateBtn()
    {
        if(CoupleData.m_HasCouple && CoupleData.m_MyCoupleInfo != null)
        {
            // The new divorce flow runs only for married couples with the NewDivorce switch on;
            // otherwise the separation window opens. Without a couple nothing happens.
            if(CoupleData.m_MyCoupleInfo.m_HasMarried && SystemManager.SysMgr.GetFunctionState(FunctionSwitch.NewDivorce))
            {
                // 新的离婚流程
                m_BoardControl.HideBoard();
                // State 1 opens the divorce window with false, any other value with true.
                if (DivorceData.m_DivorceState == 1)
                {
                    UIMgr.ShowUISync(UIFlag.UI_Divorce, false);
                }
                else
                {
                    UIMgr.ShowUISync(UIFlag.UI_Divorce, true);
                }
            }
            else
            {
                m_BoardControl.HideBoard();
                UIMgr.ShowUISync(UIFlag.UI_Couple_Separate,null);
            }
        }
    }

    private Sex_Type GetPlayerSexType(PlayerBase player)
    {
        // Defaults to the character's own gender; when the couple info records a nonzero
        // m_nSmallRoleId, the matching player counts as female and any other as male. Example:
        // m_nSmallRoleId 1001 and RoleID 1001 give Female even if IsBoy is true.
        Sex_Type peerType = player.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
        if (CoupleData.m_HasCouple)
        {
            CoupleInfo coupleInfo = CoupleData.m_MyCoupleInfo;
            if (coupleInfo != null)
            {
                if (coupleInfo.m_nSmallRoleId != 0)
                {
                    if (coupleInfo.m_nSmallRoleId == player.RoleAttr.RoleID)
                    {
                        peerType = Sex_Type.Female;
                    }
                    else
                    {
                        peerType = Sex_Type.Male;
                    }
                }
            }
        }

        return peerType;
    }
}
