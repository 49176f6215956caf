/*
 * Decodes the room's new colour as a single byte into mRoomColor. The value is kept as a raw byte
 * and is not mapped to any type here. CreateMsg returns an empty instance.
 */
namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The room's colour changed.
    /// </summary>
    public class GameMsg_S2C_ChangeRoomColor : GameMsgBase
    {
        public byte mRoomColor = 0;

        public GameMsg_S2C_ChangeRoomColor()
            : base((int)GameMsgType.MSG_S2C_ChangeRoomColor)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mRoomColor = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoomColor();
        }
    }
}
