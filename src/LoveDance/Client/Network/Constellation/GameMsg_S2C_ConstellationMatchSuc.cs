/*
 * Decodes a constellation match result. First comes the ConstellationMatchSucInfo block, then a
 * ushort count and that many ConstellationQuestionInfo records, each filled by its own doDecode.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Constellation
{
    /// <summary>
    /// A partner was matched, with the questions the two answer.
    /// </summary>
    public class GameMsg_S2C_ConstellationMatchSuc : GameMsgBase
    {
        public ConstellationMatchSucInfo m_cMatchSucInfo = new ConstellationMatchSucInfo();
        public List<ConstellationQuestionInfo> questionInfos = new List<ConstellationQuestionInfo>();

        public GameMsg_S2C_ConstellationMatchSuc()
            : base((int)GameMsgType.MSG_S2C_ConstellationMatchSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The match info must be decoded before the count is read, because the reader consumes
            // bytes strictly in order.
            m_cMatchSucInfo.doDecode(DataIn);
            // The list is cleared first, so a reused instance holds only the latest questions. A
            // count of 0 leaves it empty.
            questionInfos.Clear();
            ushort questionInfosCount = DataIn.GetUShort();
            for (int i = 0; i < questionInfosCount; i++)
            {
                ConstellationQuestionInfo item = new ConstellationQuestionInfo();
                item.doDecode(DataIn);
                questionInfos.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ConstellationMatchSuc();
        }
    }
}
