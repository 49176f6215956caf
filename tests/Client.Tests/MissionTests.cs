using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.Quest;
using LoveDance.Client.Network.SignIn;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// The missions and the level-up rewards, the luck draw and the magic array, from the start against the game
/// server stand-in.
/// </summary>
public class MissionTests
{
    /// <summary>
    /// The first mission asks for a sign-in; once signed, its reward's experience takes the role to level 2, whose
    /// gifts and unlocked luck draw the level-up window shows.
    /// </summary>
    [Fact]
    public void TheFirstMissionsExperienceRaisesTheRoleALevel()
    {
        try
        {
            EnterWorld("Quester");
            Assert.True(WaitFor("UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone)"), Show());
            Do("press UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone) OnClickDay");
            Do("press UI_Signin OnClickCloseBtn");
            Do("press UI_World OnClickWelfare");
            Assert.True(WaitFor("UI_Welfare/List/Panel/Grid/Item(Clone)#2"), Show());
            Do("click UI_Welfare/List/Panel/Grid/Item(Clone)#2");
            Assert.True(WaitFor("UI_Activeness/Tasks/Grid/ActivenessItem2/m_GotoButtonObj"), Show());
            Do("click UI_Activeness/Tasks/Grid/ActivenessItem2/m_GotoButtonObj");
            Assert.True(WaitForText("m_Condition  label \"Do it 1 time(s)(1/1).\""), Show());

            Do("click UI_Quest/Data/m_BtnGetReward");
            PlayerAttr attr = CommonLogicData.MainPlayer.RoleAttr;
            Assert.True(EngineHost.RunUntil(delegate { return attr.Level == 2 && attr.Exp == 50; }, 10f), "level " + attr.Level + ", exp " + attr.Exp);
            Assert.True(WaitForText("m_OtherLabel  label \"x150\""), Show());
            Assert.True(WaitForText("UI_RewardLevUp/Normal/Grid/Goods(Clone)/m_NameLabel  label \"Luck Card\""), Show());
            Assert.Contains("UnLock/Grid/Icon(Clone)  sprite sjdt_xinyunmofa", Show("UI_RewardLevUp"));
            // the day's 100 gold, the mission's 100 and the level's 200
            Assert.True(EngineHost.RunUntil(delegate { return attr.Money == 400; }, 10f), Show());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A mission's reward is refused before its condition is met and after it was taken; the level it leads to
    /// opens the mission of that level.
    /// </summary>
    [Fact]
    public void AMissionGivesItsRewardOnceWhenDoneAndItsLevelOpensTheNext()
    {
        using (Peer peer = new Peer("Tasker"))
        {
            GameMsg_S2C_GetQuestList list = peer.Receive<GameMsg_S2C_GetQuestList>(GameMsgType.MSG_S2C_GetQuestList);
            Assert.Equal(new ushort[] { 1 }, list.m_listQuest.ConvertAll(quest => quest.m_nQuestID).ToArray());

            peer.Send(new GameMsg_C2S_GetReward { m_nQuestID = 1 });
            Assert.Equal(1, peer.Receive<GameMsg_S2C_GetQuestRewardResult>(GameMsgType.MSG_S2C_GetQuestRewardResult).m_nResult);

            peer.Send(new GameMsg_C2S_Check { m_nDayId = 1 });
            peer.Send(new GameMsg_C2S_GetReward { m_nQuestID = 1 });
            Assert.Equal(0, peer.Receive<GameMsg_S2C_GetQuestRewardResult>(GameMsgType.MSG_S2C_GetQuestRewardResult).m_nResult);
            Assert.Equal(2, peer.Receive<GameMsg_S2C_RefreshLevel>(GameMsgType.MSG_S2C_RefreshLevel).nLevel);
            Assert.Equal(50u, peer.Receive<GameMsg_S2C_RefreshExp>(GameMsgType.MSG_S2C_RefreshExp).m_nExp);
            GameMsg_S2C_LevelUpRewardInfo levelUp = peer.Receive<GameMsg_S2C_LevelUpRewardInfo>(GameMsgType.MSG_S2C_LevelUpRewardInfo);
            Assert.Equal(200, levelUp.m_nCurMoney);
            Assert.Equal(3u, levelUp.m_nUnLockFunID);
            Assert.Equal(2, peer.Receive<GameMsg_S2C_AcceptQuestResult>(GameMsgType.MSG_S2C_AcceptQuestResult).m_nQuestID);

            peer.Send(new GameMsg_C2S_GetReward { m_nQuestID = 1 });
            Assert.Equal(1, peer.Receive<GameMsg_S2C_GetQuestRewardResult>(GameMsgType.MSG_S2C_GetQuestRewardResult).m_nResult);
        }
    }
}
