/*
 * Decodes the notice that a magic array's free call is available; the payload is only the array's
 * ushort index.
 */
namespace LoveDance.Client.Network.MagicArray
{
    /// <summary>
    /// A magic array's free call is ready.
    /// </summary>
    public class GameMsg_S2C_NoticeFreeCallMagicArray : GameMsgBase
    {
        public ushort m_nIndex = 0;

        public GameMsg_S2C_NoticeFreeCallMagicArray()
            : base((int)GameMsgType.MSG_S2C_NoticeFreeCallMagicArray)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The index is a ushort, from 0 to 65535, matching the index type used in the call and
            // preview requests.
            m_nIndex = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NoticeFreeCallMagicArray();
        }
    }
}
