/*
 * Server update, registered under MSG_S2C_UpdateMyDanceGroupInfo, that refreshes the group's base
 * information; MyDanceGroupInfo reads every field, and this class reads nothing of its own.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_S2C_UpdateDanceGroupBaseInfo : GameMsgBase
    {
        public MyDanceGroupInfo m_MyGroupInfo = new MyDanceGroupInfo();

        public GameMsg_S2C_UpdateDanceGroupBaseInfo()
            : base((int)GameMsgType.MSG_S2C_UpdateMyDanceGroupInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_MyGroupInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupBaseInfo();
        }
    }
}
