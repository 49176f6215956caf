namespace LoveDance.Client.Network
{
    /// <summary>
    /// A search by id (m_nFindFriendTypeIndex FindFriendType.Id) sets m_nFindRoleID; a search by
    /// name sets the name and the four filter indices. All fields are written either way.
    /// </summary>
    public class GameMsg_C2S_FindPlayer : GameMsgBase
    {
        public byte m_nFindFriendTypeIndex = 0;
        public uint m_nFindRoleID = 0;
        public string m_strFindRoleName = string.Empty;
        public byte m_nFindLevelIndex = 0;
        public byte m_nFindSexIndex = 0;
        public byte m_nFindAgeIndex = 0;
        public byte m_nFindConstellationIndex = 0;

        public GameMsg_C2S_FindPlayer()
            : base((int)GameMsgType.MSG_C2S_FindPlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nFindFriendTypeIndex);
            DataOut.PutUInt(m_nFindRoleID);
            DataOut.PutPerfixString(m_strFindRoleName);
            DataOut.PutByte(m_nFindLevelIndex);
            DataOut.PutByte(m_nFindSexIndex);
            DataOut.PutByte(m_nFindAgeIndex);
            DataOut.PutByte(m_nFindConstellationIndex);

            return true;
        }
    }
}
