using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Constellation
{
    /// <summary>
    /// The answers to the three questions, each 0, 1 or 2 (A, B or C); written as a ushort count
    /// and a byte each.
    /// </summary>
    public class GameMsg_C2S_SendAnswer : GameMsgBase
    {
        public byte[] answers = new byte[3];

        public GameMsg_C2S_SendAnswer()
            : base((int)GameMsgType.MSG_C2S_SendAnswer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)answers.Length);
            for (int n = 0; n < answers.Length; n++)
            {
                DataOut.PutByte(answers[n]);
            }

            return true;
        }
    }
}
