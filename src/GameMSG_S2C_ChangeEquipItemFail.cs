using LoveDance.Client.Network;

/// <summary>
/// Putting on or taking off an item failed: the item's place (column, index) and the error (tips key
/// "ItemError_" and the number).
/// </summary>
public class GameMSG_S2C_ChangeEquipItemFail : GameMsgBase
{
    public byte m_nError = 0;
    public byte m_nColumn = 0;
    public int m_nIndex = 0;

    public GameMSG_S2C_ChangeEquipItemFail()
        : base((int)GameMsgType.MSG_S2C_ChangeEquipItemFail)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_nError = DataIn.GetByte();
        m_nColumn = DataIn.GetByte();
        m_nIndex = DataIn.GetInt();

        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMSG_S2C_ChangeEquipItemFail();
    }
}
