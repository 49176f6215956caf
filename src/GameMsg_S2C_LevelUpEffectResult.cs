using LoveDance.Client.Network;

/// <summary>
/// The effect of the cloth m_ItemType rose to the level m_EffectId.
/// </summary>
public class GameMsg_S2C_LevelUpEffectResult : GameMsgBase
{
    public uint m_ItemType = 0;
    public uint m_EffectId = 0;

    public GameMsg_S2C_LevelUpEffectResult()
        : base((int)GameMsgType.MSG_S2C_LevelUpEffectResult)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_ItemType = DataIn.GetUInt();
        m_EffectId = DataIn.GetUInt();

        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_LevelUpEffectResult();
    }
}
