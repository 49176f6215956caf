/*
 * Displays one row of the result list. RefreshResult writes the name, total mark, exp, grade and
 * buff icons, and keeps the player and mark for later clicks. An own row gets the highlight colour
 * and a disabled button, and other rows are white. RefreshTeamResult shows a first or second badge
 * on a team's leading row. OnClickRank passes another player's stored mark back to the owning
 * MatchResultUI_Control for comparison.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.VIP;

public class MatchResultUI_Rank : MonoBehaviour {
    [SerializeField]
    private MatchResultUI_Control m_Control;
    [SerializeField]
    private UILabel m_LabelName;
    [SerializeField]
    private UILabel m_LabelTotalPoint;
    [SerializeField]
    private UILabel m_LabelExp;
    [SerializeField]
    private UISprite m_SpriteGrade;
    [SerializeField]
    private UISprite m_SpriteSelf;
    [SerializeField]
    private UISprite m_SpriteOther;
    [SerializeField]
    private UISprite[] m_BuffSprite;
    [SerializeField]
    private UILabel[] m_BuffEffect;
    [SerializeField]
    private UIButton m_Button;
    [SerializeField]
    private UICheckboxExtern m_Checkbox;
    [SerializeField]
    private Color32 m_Color;
    [SerializeField]
    private UISprite m_spriteVIPLevel;
    [SerializeField]
    private UISprite m_SpriteRank;
    
    /// <summary>
    /// Kept from the last RefreshResult call so that OnClickRank can pass them on; they stay null
    /// until the first refresh.
    /// </summary>
    private RoomPlayer m_PlayerInfo;
    private RoomMark m_MarkInfo;
    private bool m_Self;
    public UICheckboxExtern RankCheckbox
    {
        get { return m_Checkbox; }
    }
    public void RefreshResult(RoomPlayer playerInfo,bool isSelf)
    {
        m_Self = isSelf;
        if (m_Self)
        {
            m_SpriteSelf.gameObject.SetActive(true);
            m_SpriteOther.gameObject.SetActive(false);
            // The own row's button is disabled so a player cannot be compared with themselves.
            m_Button.isEnabled = false;
            m_LabelName.color = m_Color;
            m_LabelTotalPoint.color = m_Color;
            m_LabelExp.color = m_Color;
        }
        else
        {
            m_SpriteSelf.gameObject.SetActive(false);
            m_SpriteOther.gameObject.SetActive(true);
            m_Button.isEnabled = true;
            m_LabelName.color = Color.white;
            m_LabelTotalPoint.color = Color.white;
            m_LabelExp.color = Color.white;
        }
        m_LabelName.text = playerInfo.RoleName;
        m_PlayerInfo = playerInfo;
        m_MarkInfo = playerInfo.MarkInfo;
        
        m_LabelTotalPoint.text = m_MarkInfo.Mark.ToString();
        m_LabelExp.text = m_MarkInfo.Exp.ToString();

        // A grade that matches none of these branches leaves the previous grade sprite in place.
        if (m_MarkInfo.Grade == RoomDanceGrade.D)
        {
            m_SpriteGrade.spriteName = "pingfen_d";
        }
        else if (m_MarkInfo.Grade == RoomDanceGrade.C)
        {
            m_SpriteGrade.spriteName = "pingfen_c";
        }
        else if (m_MarkInfo.Grade == RoomDanceGrade.B)
        {
            m_SpriteGrade.spriteName = "pingfen_b";
        }
        else if (m_MarkInfo.Grade == RoomDanceGrade.A)
        {
            m_SpriteGrade.spriteName = "pingfen_a";
        }
        else if (m_MarkInfo.Grade == RoomDanceGrade.S)
        {
            m_SpriteGrade.spriteName = "pingfen_s";
        }
        else if (m_MarkInfo.Grade == RoomDanceGrade.SS)
        {
            m_SpriteGrade.spriteName = "pingfen_ss";
        }
        m_SpriteGrade.MakePixelPerfect();

        ShowBuff(playerInfo.RolePos,playerInfo.IsVIP, playerInfo.VIPLevel);
    }

    /// <summary>
    /// isShow is true only for each team's first row; isTop picks the first-place badge for the
    /// winning team and the second-place badge otherwise.
    /// </summary>
    public void RefreshTeamResult(bool isTop, bool isShow)
    {
        m_SpriteRank.gameObject.SetActive(isShow);
        if(isShow)
        {
            if(isTop)
            {
                m_SpriteRank.spriteName = "pf_diyi";
            }
            else
            {
                m_SpriteRank.spriteName = "pf_dier";
            }
            m_SpriteRank.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Fills buff slots in order: VIP, then pet skill, then one slot per exp gene, stopping when
    /// the slots run out. For example, a VIP with a pet skill and one exp gene of parameter 10
    /// shows "vip", the skill icon, and "10%".
    /// </summary>
    private void ShowBuff(int pos, bool isVip, ushort vipLev)
    {
        int index = 0;
        if (isVip)
        {
            m_spriteVIPLevel.gameObject.SetActive(true);
            m_spriteVIPLevel.spriteName = VIPData.GetVIPSpriteName(true, vipLev);
            
            // The VIP slot is written without a length check, so at least one slot must exist.
            m_BuffSprite[index].gameObject.SetActive(true);
            m_BuffSprite[index].spriteName = "vip";
            m_BuffSprite[index].transform.localScale = GlobalFunc.SpriteScale(m_BuffSprite[index].atlas, m_BuffSprite[index].spriteName);
            m_BuffEffect[index].text = string.Empty;
            ++index;
        }
        else
        {
            m_spriteVIPLevel.gameObject.SetActive(false);
        }

        RoomPlayer playerInfo = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, pos);
        if (playerInfo != null)
        {
            //宠物技能生效
            bool hasPetSkillEffect = playerInfo.CheckHasPetSkill();
            if (hasPetSkillEffect && index < m_BuffSprite.Length)
            {
                m_BuffSprite[index].gameObject.SetActive(true);
                m_BuffSprite[index].spriteName = "zhuangtai_jineng";
                m_BuffSprite[index].transform.localScale = GlobalFunc.SpriteScale(m_BuffSprite[index].atlas, m_BuffSprite[index].spriteName);
                m_BuffEffect[index].text = string.Empty;
                ++index;
            }
            //清除buff栏
            playerInfo.ClearPetSkill();
        }

        //经验基因
        PlayerBase player = RoomData.GetRoomPlayerByPos(pos);
        if (player != null)
        {
            foreach (var gene in player.RoleGene.AllGene)
            {
                if (CommonFunc.IsExpGene(gene.Key) && index < m_BuffSprite.Length)
                {
                    m_BuffSprite[index].gameObject.SetActive(true);
                    m_BuffSprite[index].spriteName = "zhuangtai";
                    m_BuffSprite[index].transform.localScale = GlobalFunc.SpriteScale(m_BuffSprite[index].atlas, m_BuffSprite[index].spriteName);
                    m_BuffEffect[index].text = gene.Value.nParam1.ToString() + "%";
                    ++index;
                }
            }
            //把剩下的关闭
            for(; index < m_BuffSprite.Length; ++index)
            {
                m_BuffSprite[index].gameObject.SetActive(false);
                m_BuffEffect[index].text = string.Empty;
            }
        }
    }

    void OnClickRank(bool isSet)
    {
        // Responds only when the checkbox becomes set, on another player's row that has already
        // been refreshed.
        if (!m_Self && isSet && m_MarkInfo != null)
        {
            m_Control.RequestCompareWithOther(m_MarkInfo, m_PlayerInfo);
        }
    }
}
