/*
 * Carries the server's report that replacing a cloth effect failed. CreateMsg supplies a fresh
 * instance, and doDecode fills its single field.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// m_nError is an item error code (tips key "ItemError_" + code).
    /// </summary>
    public class GameMsg_S2C_ReplaceClothEffectFail : GameMsgBase
    {
        public ushort m_nError = 0;

        public GameMsg_S2C_ReplaceClothEffectFail()
            : base((int)GameMsgType.MSG_S2C_ReplaceClothEffectFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The body holds only this code, so nothing else is read.
            m_nError = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReplaceClothEffectFail();
        }
    }
}
