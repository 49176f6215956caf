/*
 * Server notice whose body is one gene record. doDecode delegates to GeneData.doDecode on the
 * GeneData made when the message is constructed, and returns true regardless of the outcome.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// A gene the main role now holds.
    /// </summary>
    public class GameMsg_S2C_AddGene : GameMsgBase
    {
        public LoveDance.Client.Network.Gene.GeneData m_Gene = new LoveDance.Client.Network.Gene.GeneData();

        public GameMsg_S2C_AddGene()
            : base((int)GameMsgType.MSG_S2C_AddGene)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Gene.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AddGene();
        }
    }
}
