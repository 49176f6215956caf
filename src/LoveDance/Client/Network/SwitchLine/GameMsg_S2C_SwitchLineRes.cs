/*
 * Decodes the answer to a line switch as one byte in m_Res, whose values the nested Resault enum
 * names.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.SwitchLine
{
    /// <summary>
    /// The answer to changing the line (server): m_Res is a Resault.
    /// </summary>
    public class GameMsg_S2C_SwitchLineRes : GameMsgBase
    {
        public enum Resault : byte
        {
            Success = 0,
            NoLineExist = 1,
            LineFull = 2,
            NotInSameType = 3,
        }

        /// <summary>
        /// Kept as a raw byte, so a caller compares it after a cast; for example, an m_Res of 2
        /// equals (byte)Resault.LineFull.
        /// </summary>
        public byte m_Res = 0;

        public GameMsg_S2C_SwitchLineRes()
            : base((int)GameMsgType.MSG_S2C_SwitchLineRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Res = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchLineRes();
        }
    }
}
