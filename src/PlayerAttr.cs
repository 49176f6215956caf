using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Network;
using UnityEngine;

/// <summary>
/// The attributes of a role: who it is, its level, money, place and guide progress.
/// </summary>
public class PlayerAttr
{
    private static readonly string[] s_Constellations = { "All_Constell_1", "All_Constell_2", "All_Constell_3", "All_Constell_4",
        "All_Constell_5", "All_Constell_6", "All_Constell_7", "All_Constell_8", "All_Constell_9", "All_Constell_10",
        "All_Constell_11", "All_Constell_12" };

    /// <summary>
    /// Bit of m_nGuideFlags set once the item bag guide is done.
    /// </summary>
    private const uint GuideFlag_ItemBag = 1;

    private uint m_nGuideFlags = 0;
    private bool m_bAskedExperienceCard = false;
    private Dictionary<byte, string> m_DicMedalIcon = new Dictionary<byte, string>();

    public uint RoleID { get; set; }
    public string RoleName { get; set; }
    public bool IsBoy { get; set; }
    public byte SkinColor { get; set; }
    public ushort Level { get; set; }
    public uint Exp { get; set; }
    public uint Money { get; set; }
    public uint Pt { get; set; }
    public uint PtBind { get; set; }
    /// <summary>
    /// The diamonds the role ever got (GameMsg_S2C_RefreshPt).
    /// </summary>
    public uint PtTotal { get; set; }
    /// <summary>
    /// The role's change (small money), as GameMsg_S2C_RefreshChange gives it.
    /// </summary>
    public int Change { get; set; }
    public byte Constellation { get; set; }
    public bool IsCanChangeXingzuo { get; set; }
    public string Birthday { get; set; }
    public string Signature { get; set; }
    public byte BadgeGridNum { get; set; }
    public ushort TransformID { get; set; }
    public uint VehicleID { get; set; }
    public int VehiclePos { get; set; }
    public bool IsVIP { get; set; }
    public ushort VIPLevel { get; set; }
    public bool CompleteTeachGuide { get; set; }
    public bool CompleteDanceAni { get; set; }
    public ProcGuide CompleteProcGuide { get; set; }
    public bool HasFirstReCharge { get; set; }
    public uint FunUnLockID { get; set; }
    public int CurLineID { get; set; }
    public string CurLineName { get; set; }
    public bool EnableAudition { get; set; }
    public Vector3 RolePosition { get; set; }
    public float RoleOrient { get; set; }

    public Dictionary<byte, string> DicMedalIcon
    {
        get { return m_DicMedalIcon; }
    }

    public PlayerAttr()
    {
        RoleName = string.Empty;
        Birthday = string.Empty;
        Signature = string.Empty;
        CurLineName = string.Empty;
    }

    /// <summary>
    /// The main role's "Attribute" buffer: role id, name, sex (1 boy), skin, level, exp, money, pt,
    /// bind pt, constellation, may change constellation, birthday, signature, badge slots,
    /// transform id, vehicle id and seat, teach/dance/proc guide, first recharge done, unlocked
    /// function, line id and name, audition open, guide flags, experience card asked.
    /// </summary>
    public void SerializeAttr(NetReadBuffer DataIn)
    {
        RoleID = DataIn.GetUInt();
        RoleName = DataIn.GetPerfixString();
        IsBoy = DataIn.GetByte() == 1;
        SkinColor = DataIn.GetByte();
        Level = DataIn.GetUShort();
        Exp = DataIn.GetUInt();
        Money = DataIn.GetUInt();
        Pt = DataIn.GetUInt();
        PtBind = DataIn.GetUInt();
        Constellation = DataIn.GetByte();
        IsCanChangeXingzuo = DataIn.GetBool();
        Birthday = DataIn.GetPerfixString();
        Signature = DataIn.GetPerfixString();
        BadgeGridNum = DataIn.GetByte();
        TransformID = DataIn.GetUShort();
        VehicleID = DataIn.GetUInt();
        VehiclePos = DataIn.GetInt();
        CompleteTeachGuide = DataIn.GetBool();
        CompleteDanceAni = DataIn.GetBool();
        CompleteProcGuide = (ProcGuide)DataIn.GetByte();
        HasFirstReCharge = DataIn.GetBool();
        FunUnLockID = DataIn.GetUInt();
        CurLineID = DataIn.GetInt();
        CurLineName = DataIn.GetPerfixString();
        EnableAudition = DataIn.GetBool();
        m_nGuideFlags = DataIn.GetUInt();
        m_bAskedExperienceCard = DataIn.GetBool();
    }

    public void Serialize(BriefAttr briefAttr)
    {
        RoleID = briefAttr.m_nRoleID;
        RoleName = briefAttr.m_strRoleName;
        IsBoy = briefAttr.m_bIsBoy;
        SkinColor = briefAttr.m_nSkinColor;
        IsVIP = briefAttr.m_bIsVIP;
        VIPLevel = briefAttr.m_nVIPLevel;
        TransformID = briefAttr.m_nTransformId;
    }

    public bool HasFinishItemBagGuide()
    {
        return (m_nGuideFlags & GuideFlag_ItemBag) != 0;
    }

    public bool HasAskedExperienceCard()
    {
        return m_bAskedExperienceCard;
    }

    /// <summary>
    /// The experience the level needs to reach the next one.
    /// </summary>
    public uint GetTotalExpByLev(ushort level)
    {
        return RoleLevelMgr.GetLevelExp(level);
    }

    /// <summary>
    /// The tips key of a constellation (0 to 11).
    /// </summary>
    public string GetConstellationByID(int constellation)
    {
        return constellation >= 0 && constellation < s_Constellations.Length ? s_Constellations[constellation] : string.Empty;
    }
}
