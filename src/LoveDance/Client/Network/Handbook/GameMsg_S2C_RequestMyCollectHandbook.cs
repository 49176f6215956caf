/*
 * Decodes the server's list of the player's collected handbook entries: a ushort count, then that
 * many uint values read in order into mListCollectHandbook.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Handbook
{
    /// <summary>
    /// The item types of the player's collected costumes.
    /// </summary>
    public class GameMsg_S2C_RequestMyCollectHandbook : GameMsgBase
    {
        public List<uint> mListCollectHandbook = new List<uint>();

        public GameMsg_S2C_RequestMyCollectHandbook()
            : base((int)GameMsgType.MSG_S2C_RequestMyCollectHandbook)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Clearing first keeps a reused instance from keeping entries from an earlier decode;
            // a count of 0 leaves the list empty.
            mListCollectHandbook.Clear();
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                mListCollectHandbook.Add(DataIn.GetUInt());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestMyCollectHandbook();
        }
    }
}
