using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Handbook
{
    /// <summary>
    /// mErrorCode 1 is success; any other value names the tips text "HandbookUI_CollectError" +
    /// code.
    /// </summary>
    public class GameMsg_S2C_RequestSetCostumeState : GameMsgBase
    {
        public byte mErrorCode = 0;

        public GameMsg_S2C_RequestSetCostumeState()
            : base((int)GameMsgType.MSG_S2C_RequestSetCostumeState)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mErrorCode = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestSetCostumeState();
        }
    }
}
