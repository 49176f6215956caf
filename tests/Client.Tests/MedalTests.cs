using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// Medals from the personal board: the medal window lists the library, a completed medal is taken and worn,
/// the role's title shows the one worn.
/// </summary>
public class MedalTests
{
    const string Item = "UI_Medal/List/Panel/Grid/Item(Clone)#";

    /// <summary>
    /// What the nth medal of the window's list shows of it.
    /// </summary>
    static string Label(int n, string part)
    {
        GameObject label = TextScreen.Find(Item + n + "/" + part);
        return label != null ? label.GetComponent<UILabel>().text : null;
    }

    [Fact]
    public void ACompletedMedalIsTakenAndWornAndAnotherOfItsKindTakesItsPlace()
    {
        try
        {
            EnterWorld("Medalist");
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Do("press UI_World/PersonalBoard/m_BoardControl/m_PersonInfo OnClickMedalBtn");
            Assert.True(WaitForText("label \"Completed: tap to take it\""), Show("UI_Medal"));
            Assert.Equal("Big Spender", Label(1, "m_Name"));
            Assert.Equal("Not owned", Label(1, "m_State"));

            Do("click " + Item + "1");
            Assert.True(WaitForText("label \"You don't own this medal yet.\""), Show());
            Do("click TipsBox/Box/BtnOK");

            Do("click " + Item + "4");
            Assert.True(WaitForText("m_MedalIconRoot/medal_new  sprite medal_new"), Show("MainPlayer"));
            Assert.Equal("Worn", Label(4, "m_State"));

            Do("click " + Item + "6");
            Assert.True(EngineHost.RunUntil(delegate { return Label(4, "m_State") == "Owned: tap to wear it"; }, 10f), Show("UI_Medal"));
            Assert.Equal("Worn", Label(6, "m_State"));
            Do("click " + Item + "4");
            Assert.True(EngineHost.RunUntil(delegate { return Label(4, "m_State") == "Worn"; }, 10f), Show("UI_Medal"));
        }
        finally
        {
            End();
        }
    }
}
