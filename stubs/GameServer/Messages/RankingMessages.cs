// Stand-in of the game server: its side of the leaderboard pages. Requests are decoded as the client's
// doEncode writes them, replies encoded as the client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public class GameMsg_C2S_GetRankingDatas : GameMsgBase
    {
        public ushort CurrentPage;
        public ushort PageSize;
        public byte RankingDetailType;
        public byte TypeId;

        public GameMsg_C2S_GetRankingDatas()
            : base((int)GameMsgType.MSG_C2S_GetRankingDatas)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            CurrentPage = DataIn.GetUShort();
            PageSize = DataIn.GetUShort();
            RankingDetailType = DataIn.GetByte();
            TypeId = DataIn.GetByte();
            return true;
        }
    }

    /// <summary>
    /// A page of entries (a role, or a couple with the role shown as the girl) from rank FirstRank on: rank,
    /// the value it is ranked by, then each role as CRankingPlayerInfo reads it (its VIP, no transform, no
    /// genes, no pet).
    /// </summary>
    public class GameMsg_S2C_GetRankingDatasSuc : GameMsgBase
    {
        public ushort MyRanking;
        public ushort Total;
        public ushort CurrentPage;
        public ushort FirstRank;
        public readonly List<Role[]> Roles = new List<Role[]>();
        public readonly List<uint> Values = new List<uint>();
        public readonly List<byte[][]> ItemPackets = new List<byte[][]>();

        public GameMsg_S2C_GetRankingDatasSuc()
            : base((int)GameMsgType.MSG_S2C_GetRankingDatasSuc)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(MyRanking);
            DataOut.PutUShort(Total);
            DataOut.PutUShort(CurrentPage);
            DataOut.PutUShort((ushort)Roles.Count);
            for (int i = 0; i < Roles.Count; ++i)
            {
                Couple pair = Roles[i][0].Couple;
                DataOut.PutUShort((ushort)(FirstRank + i));
                DataOut.PutUInt(Roles[i].Length > 1 && pair != null ? pair.SmallRoleID : 0);
                DataOut.PutUInt(Values[i]);
                DataOut.PutUShort((ushort)Roles[i].Length);
                for (int j = 0; j < Roles[i].Length; ++j)
                {
                    DataOut.PutUInt(Roles[i][j].RoleID);
                    DataOut.PutPerfixString(Roles[i][j].Name);
                    DataOut.PutByte(Roles[i][j].Sex);
                    DataOut.PutByte(0);
                    Roles[i][j].PutVip(DataOut);
                    DataOut.PutUShort(0);
                    DataOut.PutUShort((ushort)ItemPackets[i][j].Length);
                    DataOut.PutBytes(ItemPackets[i][j]);
                    DataOut.PutUShort(2);
                    DataOut.PutUShort(0);
                    DataOut.PutBool(false);
                }
            }
            return true;
        }
    }
}
