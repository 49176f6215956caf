/*
 * Decodes a request type byte, then a ushort count and that many NearbyPlayer records, each
 * decoded in place from the same buffer.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// The players near the main player; m_LBSGetInfoType is the type the request asked with.
    /// </summary>
    public class GameMsg_S2C_NearbyPlayers : GameMsgBase
    {
        public byte m_LBSGetInfoType = 0;
        public List<NearbyPlayer> m_NearbyPlayers = new List<NearbyPlayer>();

        public GameMsg_S2C_NearbyPlayers()
            : base((int)GameMsgType.MSG_S2C_NearbyPlayers)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_LBSGetInfoType = DataIn.GetByte();
            // The count isn't kept as a field; a count of 2 reads two NearbyPlayer records back to
            // back and appends both to m_NearbyPlayers.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                NearbyPlayer player = new NearbyPlayer();
                player.doDecode(DataIn);
                m_NearbyPlayers.Add(player);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NearbyPlayers();
        }
    }
}
