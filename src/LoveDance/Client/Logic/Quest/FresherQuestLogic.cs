/*
 * Routes the three fresher quest server messages into FresherQuestData. A full list sync rebuilds
 * the cached quests, and a reward success marks the quest Finish. An unrewarded progress update
 * sets the first target's count and then the quest state from the message.
 */
using LoveDance.Client.Network;
using LoveDance.Client.Network.Quest;

namespace LoveDance.Client.Logic.Quest
{
    public class FresherQuestLogic : BaseLogic
    {
        public FresherQuestLogic(NetMsgObserver netObserver)
            : base(netObserver)
        { }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsg_S2C_SendFresherQuest.Type, OnGetFresherQuest);
            NetObserver.AddNetMsgProcessor(GameMsg_S2C_GetFresherQuestRewardSuc.Type, OnGetFresherQuestRewardSuc);
            NetObserver.AddNetMsgProcessor(GameMsg_S2C_UnRewardFresherQuest.Type, OnUnRewardFresherQuest);
        }

        public static FresherQuestLogic CreateLogic(NetMsgObserver netObserver)
        {
            FresherQuestLogic logic = new FresherQuestLogic(netObserver);
            
            return logic;
        }

        private void OnGetFresherQuest(GameMsgBase msg)
        {
            GameMsg_S2C_SendFresherQuest list = msg as GameMsg_S2C_SendFresherQuest;

            FresherQuestData.AddQuest(list);
        }

        private void OnGetFresherQuestRewardSuc(GameMsgBase msg)
        {
            GameMsg_S2C_GetFresherQuestRewardSuc list = msg as GameMsg_S2C_GetFresherQuestRewardSuc;

            // A successful reward also sets the first target's count to its requirement, through
            // SetQuestState.
            FresherQuestData.SetQuestState(list.m_nQuestID, (byte)Data.Quest.QuestState.Finish);
        }

        private void OnUnRewardFresherQuest(GameMsgBase msg)
        {
            GameMsg_S2C_UnRewardFresherQuest list = msg as GameMsg_S2C_UnRewardFresherQuest;

            // Order matters: UpdateQuest derives a state from the count, then SetQuestState
            // overwrites it with the server's state and sets the first target's count to its
            // required value.
            FresherQuestData.UpdateQuest(list.m_nQuestID, list.nCompleteCount);
            FresherQuestData.SetQuestState(list.m_nQuestID, (byte)list.m_nQuestState);
        }
    }
}
