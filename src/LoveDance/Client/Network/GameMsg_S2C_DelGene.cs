/*
 * Decodes MSG_S2C_DelGene, whose body is a single unsigned 16-bit gene id read with GetUShort.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// A gene the main role no longer holds.
    /// </summary>
    public class GameMsg_S2C_DelGene : GameMsgBase
    {
        /// <summary>
        /// Zero until doDecode runs; after it, holds the id read from the wire.
        /// </summary>
        public ushort m_nGeneID = 0;

        public GameMsg_S2C_DelGene()
            : base((int)GameMsgType.MSG_S2C_DelGene)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGeneID = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DelGene();
        }
    }
}
