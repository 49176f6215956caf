namespace LoveDance.Client.Network.Quest
{
    /// <summary>
    /// Asks for the fresher quests (GameMsg_S2C_SendFresherQuest); no body.
    /// </summary>
    public class GameMsg_C2S_SendFresherQuest : GameMsgBase
    {
        public GameMsg_C2S_SendFresherQuest()
            : base((int)GameMsgType.MSG_C2S_SendFresherQuest)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
