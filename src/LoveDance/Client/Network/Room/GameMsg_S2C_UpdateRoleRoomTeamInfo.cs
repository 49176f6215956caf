/*
 * Decodes one role's team change by handing the whole buffer to the RoleRoomTeamInfo held in
 * m_RoleTeamInfo, which reads its own fields; doDecode always returns true, and CreateMsg provides
 * the empty instance.
 */
namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// A role of the room changed team.
    /// </summary>
    public class GameMsg_S2C_UpdateRoleRoomTeamInfo : GameMsgBase
    {
        public RoleRoomTeamInfo m_RoleTeamInfo = new RoleRoomTeamInfo();

        public GameMsg_S2C_UpdateRoleRoomTeamInfo()
            : base((int)GameMsgType.MSG_S2C_UpdateRoleRoomTeamInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleTeamInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateRoleRoomTeamInfo();
        }
    }
}
