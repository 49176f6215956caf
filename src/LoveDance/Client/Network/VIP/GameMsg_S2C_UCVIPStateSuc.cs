/*
 * Decodes the reward state of the UC VIP levels as a ushort count followed by that many
 * UCVIPInfoMsg entries, each decoding itself from the shared buffer.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.VIP
{
    /// <summary>
    /// The reward state of every UC VIP level.
    /// </summary>
    public class GameMsg_S2C_UCVIPStateSuc : GameMsgBase
    {
        public List<UCVIPInfoMsg> ucvipMsgs = new List<UCVIPInfoMsg>();

        public GameMsg_S2C_UCVIPStateSuc()
            : base((int)GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // New entries are appended to ucvipMsgs, so a count of 0 leaves the list as it was;
            // the id passed to the base is MSG_S2C_GetUCVIPRewardStatueSuc.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                UCVIPInfoMsg info = new UCVIPInfoMsg();
                info.doDecode(DataIn);
                ucvipMsgs.Add(info);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UCVIPStateSuc();
        }
    }
}
