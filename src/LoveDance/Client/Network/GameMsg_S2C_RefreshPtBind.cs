/*
 * Decodes nPtBind as a single unsigned int, the only field in the body.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_RefreshPtBind : GameMsgBase
    {
        /// <summary>
        /// Unsigned, so never negative; it stays 0 until doDecode runs.
        /// </summary>
        public uint nPtBind = 0;

        public GameMsg_S2C_RefreshPtBind()
            : base((int)GameMsgType.MSG_S2C_RefreshPtBind)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // This one read is the whole body.
            nPtBind = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshPtBind();
        }
    }
}
