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
        Assert.True(WaitFor("UI_Signin"), Show());
        Do("press UI_Signin OnClickCloseBtn");
        Do("wait 1");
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
            Do("press World OnNoticeClick");
            Assert.True(WaitFor("UI_Activity"), Show());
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
}
