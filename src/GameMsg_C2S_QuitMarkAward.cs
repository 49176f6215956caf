using LoveDance.Client.Network;

/// <summary>
/// Leaves the result screen of a song without taking its mark award.
/// </summary>
public class GameMsg_C2S_QuitMarkAward : GameMsgBase
{
    public byte m_nRoomType = 0;

    public GameMsg_C2S_QuitMarkAward()
        : base((int)GameMsgType.MSG_C2S_QuitMarkAward)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutByte(m_nRoomType);

        return true;
    }
}
