namespace LoveDance.Client.Network.DanceGroupChallenge
{
    /// <summary>
    /// The result of a challenge stage. m_nResType 0 is a normal finish; 1 the stage closed, 2 the
    /// role was kicked out, 3 it was removed from the group. The target is a score or a count of
    /// perfects (m_nTargetType, a SubTargetType); m_nCurScore is what the group has reached.
    /// </summary>
    public class ChallengeScoreInfo
    {
        public byte m_nResType = 0;
        public byte m_nTargetType = 0;
        public uint m_nTargetScore = 0;
        public uint m_nCurScore = 0;
        public uint m_nMyTargetScore = 0;
        public ushort m_nAdditional = 0;
        public byte m_nGrade = 0;
        public uint m_nMyScore = 0;
        public ushort m_nPerfect = 0;
        public ushort m_nCool = 0;
        public ushort m_nGood = 0;
        public ushort m_nBad = 0;
        public ushort m_nMiss = 0;
        public ushort m_nSpecial = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nResType = DataIn.GetByte();
            m_nTargetType = DataIn.GetByte();
            m_nTargetScore = DataIn.GetUInt();
            m_nCurScore = DataIn.GetUInt();
            m_nMyTargetScore = DataIn.GetUInt();
            m_nAdditional = DataIn.GetUShort();
            m_nGrade = DataIn.GetByte();
            m_nMyScore = DataIn.GetUInt();
            m_nPerfect = DataIn.GetUShort();
            m_nCool = DataIn.GetUShort();
            m_nGood = DataIn.GetUShort();
            m_nBad = DataIn.GetUShort();
            m_nMiss = DataIn.GetUShort();
            m_nSpecial = DataIn.GetUShort();
        }
    }
}
