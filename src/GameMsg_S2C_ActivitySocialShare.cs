/*
 * Decodes the server's reward for a share: the window flag byte first, then a ushort count and
 * that many RewardItemAndMoney entries, each read in turn from the same buffer.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

/// <summary>
/// The reward of sharing from a window (m_nUIFlag is a ShareUIFlag): a list of reward tables.
/// </summary>
public class GameMsg_S2C_ActivitySocialShare : GameMsgBase
{
    public byte m_nUIFlag = 0;
    public List<RewardItemAndMoney> m_ListStudioReward = new List<RewardItemAndMoney>();

    public GameMsg_S2C_ActivitySocialShare()
        : base((int)GameMsgType.MSG_S2C_ActivitySocialShare)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_nUIFlag = DataIn.GetByte();

        // Clearing first means a second decode of this object holds only the new rewards.
        m_ListStudioReward.Clear();
        // A count of 0 leaves the list empty.
        ushort count = DataIn.GetUShort();
        for (int i = 0; i < count; i++)
        {
            RewardItemAndMoney reward = new RewardItemAndMoney();
            reward.doDecode(DataIn);
            m_ListStudioReward.Add(reward);
        }

        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_ActivitySocialShare();
    }
}
