/*
 * Decodes the live room's new seating in one pass: a ushort-counted list of RoomMsgPlayer dancers,
 * then the player's room type byte and judge flag, then a second ushort-counted list for the
 * audience. Each RoomMsgPlayer decodes itself from the shared buffer, so the reads must stay in
 * this order.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The live room's seats after the judges chose the dancers: the dancers, the player's own
    /// room type (a RoleRoomType), whether it judges, and the audience.
    /// </summary>
    public class GameMsg_S2C_UpdateLiveRoomDancerSuc : GameMsgBase
    {
        public List<RoomMsgPlayer> mDancerList = new List<RoomMsgPlayer>();
        public byte mSelfRoomType = 0;
        public bool mIsOperator = false;
        public List<RoomMsgPlayer> mAudienceList = new List<RoomMsgPlayer>();

        public GameMsg_S2C_UpdateLiveRoomDancerSuc()
            : base((int)GameMsgType.MSG_S2C_UpdateLiveRoomDancerSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Both lists are cleared before filling, so a reused message holds only the latest
            // seating; with counts 2 and 0, mDancerList gets two players and mAudienceList stays
            // empty.
            mDancerList.Clear();
            ushort dancerCount = DataIn.GetUShort();
            for (int i = 0; i < dancerCount; i++)
            {
                RoomMsgPlayer item = new RoomMsgPlayer();
                item.doDecode(DataIn);
                mDancerList.Add(item);
            }
            mSelfRoomType = DataIn.GetByte();
            mIsOperator = DataIn.GetBool();
            mAudienceList.Clear();
            ushort audienceCount = DataIn.GetUShort();
            for (int i = 0; i < audienceCount; i++)
            {
                RoomMsgPlayer item = new RoomMsgPlayer();
                item.doDecode(DataIn);
                mAudienceList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateLiveRoomDancerSuc();
        }
    }
}
