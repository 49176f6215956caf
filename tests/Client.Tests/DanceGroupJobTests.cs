using Xunit;
using static Journey;

/// <summary>
/// The dance group jobs as a user goes them, from the world's firm building against the server stand-in.
/// </summary>
public class DanceGroupJobTests
{
    [Fact]
    public void TheHallSearchesTheServersGroupsAndChecksTheNewGroupsNameAndCard()
    {
        try
        {
            EnterWorld("Founder");
            Assert.True(WaitFor("UI_Signin"), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Do("press World OnFirmClick");
            Assert.True(WaitForText("m_ApplyCountRemind  label \"Applications left today: 5\""), Show());
            Do("type UI_DanceGroupHall/m_DanceGroupId 999");
            Do("press UI_DanceGroupHall/FindBtn OnClick");
            Assert.True(WaitForText("label \"No dance group has that ID.\""), Show());
            Do("press TipsBox/Box/BtnOK OnClick");

            Do("press UI_DanceGroupHall/m_CreateBtn OnClick");
            Do("press UI_DanceGroupHall/Create/CreateBtn OnClick");
            Assert.Contains("label \"Please enter the group's name.\"", Show("TipsBox"));
            Do("press TipsBox/Box/BtnOK OnClick");
            Do("type UI_DanceGroupHall/Create/m_DanceGroupName Stars");
            Do("press UI_DanceGroupHall/Create/CreateBtn OnClick");
            Assert.Contains("label \"Creating a group takes a group card. Buy one?\"", Show("TipsBox"));
        }
        finally
        {
            End();
        }
    }
}
