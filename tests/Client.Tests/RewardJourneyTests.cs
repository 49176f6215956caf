using LoveDance.Client.Logic;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// The activities, quests and rewards, the luck draw, the magic array, red envelopes, medals and guides, from
/// the start against the game server stand-in.
/// </summary>
public class RewardJourneyTests
{
    /// <summary>
    /// A new role in the world, its sign-in board closed.
    /// </summary>
    static void EnterWorldPastSignin(string roleName)
    {
        EnterWorld(roleName);
        CloseSignin();
        Assert.True(WaitFor("UI_World"), Show());
    }

    static uint Gold()
    {
        return CommonLogicData.MainPlayer.RoleAttr.Money;
    }

    /// <summary>
    /// The notice building lists the server's activities; in the activity centre the seal exchange takes the
    /// role's one seal for its gold, while the stage of three seals stays shut.
    /// </summary>
    [Fact]
    public void TheActivityCentreGivesAStageOnceItsConditionIsMet()
    {
        try
        {
            EnterWorldPastSignin("Noticer");
            EnterNoticeBuilding();
            Do("press UI_Activity OnActivateGift");
            Assert.True(WaitForText("m_Title  label \"Seal exchange\""), Show());
            string stages = Show("UI_ActivityCenter/Items");
            Assert.Contains("Stage(Clone)/m_BtnGet  button\n", stages.Replace("\r", string.Empty));
            Assert.Contains("m_BtnGet  button (disabled)", stages);

            Do("click UI_ActivityCenter/Items/Panel/Grid/Stage(Clone)#1/m_BtnGet");
            Assert.True(EngineHost.RunUntil(delegate { return Gold() == 100; }, 10f), Show());
            Assert.True(WaitForText("You handed in the items and took the gift."), Show());
            Assert.Null(CommonLogicData.MainPlayer.RoleItem.GetItemByType(40101));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The welfare window leads to the day's activeness; its first box opens once the role has signed in
    /// (the sign-in task's button leads to the board), and the box's gold comes on top of the day's.
    /// </summary>
    [Fact]
    public void ActivenessPointsFromTheSignInOpenItsFirstBox()
    {
        try
        {
            EnterWorldPastSignin("Active");
            Do("press UI_World OnClickWelfare");
            Assert.True(WaitFor("UI_Welfare/List/Panel/Grid/Item(Clone)#2"), Show());
            Do("click UI_Welfare/List/Panel/Grid/Item(Clone)#2");
            Assert.True(WaitForText("ActivenessItem1/m_CompleteStatusLabel  label \"0/1\""), Show());
            Do("click UI_Activeness/Boxes/RewardItem1");
            Assert.True(WaitForText("This box opens at 10 activeness."), Show());
            Do("press UI_Reward OnClickCloseBtn");

            Do("click UI_Activeness/Tasks/Grid/ActivenessItem1/m_GotoButtonObj");
            Assert.True(WaitFor("UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone)"), Show());
            Do("press UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone) OnClickDay");
            Assert.True(EngineHost.RunUntil(delegate { return Gold() == 100; }, 10f), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Do("wait 1");
            Do("click UI_Welfare/List/Panel/Grid/Item(Clone)#2");
            Assert.True(WaitForText("m_CurrentScoreLabel  label \"10\""), Show());
            Do("click UI_Activeness/Boxes/RewardItem1");
            Assert.True(WaitForText("You opened the box."), Show());
            Assert.True(EngineHost.RunUntil(delegate { return Gold() == 200; }, 10f), Show());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The fresher gift of the first day is taken from the shortcut bar (the later days wait); the first
    /// fresher quest asks for a sign-in, and its reward can be taken once the role has signed in.
    /// </summary>
    [Fact]
    public void TheFresherGiftAndQuestGiveWhatTheirDayAndTaskAllow()
    {
        try
        {
            EnterWorldPastSignin("Fresher");
            Do("press UI_World/m_ShortCutArea OnClickFresherRewardBtn");
            Assert.True(WaitForText("m_LabelDay  label \"Day 2\""), Show());
            Assert.False(TextScreen.Find("UI_FresherReward/List/Panel/Grid/Day(Clone)#2/m_ImageBtnGetReward").GetComponent<UIImageButton>().isEnabled);
            Do("click UI_FresherReward/List/Panel/Grid/Day(Clone)#1/m_ImageBtnGetReward");
            Assert.True(WaitForText("m_LabelTitle  label \"Seven days gift\""), Show());
            Assert.True(EngineHost.RunUntil(delegate { return Gold() == 100; }, 10f), Show());
            Do("press UI_RewardWithVip OnClickCloseBtn");
            Do("press UI_FresherReward OnClickReturn");

            Do("press UI_World/m_ShortCutArea OnClickFresherQuestBtn");
            Assert.True(WaitForText("m_CompTxtLabel  label \"(0/1)\""), Show());
            Assert.Contains("m_BtnGetReward  button (disabled)", Show("UI_FresherQuest"));
            Do("press UI_FresherQuest OnClickReturn");
            Do("press UI_World/m_ShortCutArea OnClickSigninBtn");
            Assert.True(WaitFor("UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone)"), Show());
            Do("press UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone) OnClickDay");
            Assert.True(EngineHost.RunUntil(delegate { return Gold() == 200; }, 10f), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Do("wait 1");
            Do("press UI_World/m_ShortCutArea OnClickFresherQuestBtn");
            Assert.True(WaitForText("m_CompTxtLabel  label \"(1/1)\""), Show());
            Do("click UI_FresherQuest/m_BtnGetReward");
            Assert.True(EngineHost.RunUntil(delegate { return Gold() == 350; }, 10f), Show());
        }
        finally
        {
            End();
        }
    }
}
