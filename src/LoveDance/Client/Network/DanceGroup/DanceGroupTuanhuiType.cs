namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// What a badge request is about: the badge picture or its effect.
    /// </summary>
    public enum DanceGroupTuanhuiType : ushort
    {
        BadgeType_Badge = 1,
        BadgeType_Effect = 2,
    }
}
