/*
 * Feeds tab separated tip tables to SystemTipsMgr and checks lookups through SystemTips. The first
 * row is a header, and each later row maps a key to its text. A parse replaces the whole table, so
 * each test loads its own.
 */
using System.IO;
using System.Text;
using LoveDance.Client.Data.Tips;
using Xunit;

public class SystemTipsTests
{
    static void LoadTips(string table)
    {
        SystemTipsMgr.ParseSysTip(new MemoryStream(Encoding.UTF8.GetBytes(table)));
    }

    [Fact]
    public void KnownKeyGivesItsTextWithArguments()
    {
        LoadTips("Key\tContent\nLogin_MainEmptyAcc\tPlease enter your account.\nVIP_Time\tValid until {1} (level {2})\n");

        Assert.Equal("Please enter your account.", SystemTips.GetTipsContent("Login_MainEmptyAcc"));
        // Arguments fill placeholders by position from zero, so {1} takes the second argument and
        // {2} the third, and the empty first argument fills nothing shown. A number is formatted
        // the same as a string, and a string array gives the same text.
        Assert.Equal("Valid until 2024-01-02 (level 3)", SystemTips.GetTipsContent("VIP_Time", string.Empty, "2024-01-02", 3));
        Assert.Equal("Valid until 2024-01-02 (level 3)", SystemTips.GetTipsContent("VIP_Time", new string[] { string.Empty, "2024-01-02", "3" }));
    }

    [Fact]
    public void MissingKeyGivesTheKeyItself()
    {
        LoadTips("Key\tContent\nLogin_MainEmptyAcc\tPlease enter your account.\n");

        // An unknown key comes back as itself, and an empty or null key gives an empty string.
        Assert.Equal("Login_AccountNotExist", SystemTips.GetTipsContent("Login_AccountNotExist"));
        Assert.Equal(string.Empty, SystemTips.GetTipsContent(string.Empty));
        Assert.Equal(string.Empty, SystemTips.GetTipsContent(null));
    }

    [Fact]
    public void ParsingAgainReplacesTheTable()
    {
        LoadTips("Key\tContent\nOld_Key\tOld text\n");
        // Lines starting with # and blank lines are skipped, and a written \n becomes a line
        // break.
        LoadTips("Key\tContent\n# a comment\n\nNew_Key\tLine one\\nLine two\n");

        Assert.Equal("Old_Key", SystemTips.GetTipsContent("Old_Key"));
        Assert.Equal("Line one\nLine two", SystemTips.GetTipsContent("New_Key"));
    }

    /// <summary>
    /// Keys the jobs show that once had no row in the program's tips (res/Data/SystemTips.txt).
    /// </summary>
    [Fact]
    public void TheJobsKeysHaveRowsInTheProgramsTips()
    {
        // Loads the program's own tables, not a test table; the key is the assertion message, so a
        // failure names the missing key.
        Journey.LoadTables();
        string keys = "MsgBox_UI_AskForBy MsgBox_UI_Invitee MsgBox_UI_HeartBeatMakeFriend SpendReward_MySpendOnlyM Couple_WordNotMarry "
            + "Couple_DateNotMarry MyWish_ConfirmDelete DanceGroup_Title_0 RoomEndReward_Title RoomEndReward_Conent LanternZone_VitSendFail TimeEgg_Rebate";
        for (int i = 1; i <= 9; ++i)
        {
            keys += " Wedding_Subtitle_" + i;
        }
        foreach (string key in keys.Split(' '))
        {
            Assert.True(SystemTips.HasTips(key), key);
        }
    }
}
