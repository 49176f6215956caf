/*
 * Drives the handbook library as a player would, through text-screen commands against the loopback
 * server. It reloads the handbook tables, then enters the world as a new role. It checks the cloth
 * list, an empty collection, a kind filter and a name search, then collects the found item and
 * checks that the collection lists it. Each step waits on shown text or a path rather than a fixed
 * delay.
 */
using System.IO;
using LoveDance.Client.Data.StaticData;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// The handbook from the world against the game server stand-in: the library of res/Data/Handbook.txt.
/// </summary>
public class HandbookTests
{
    /// <summary>
    /// The library lists the clothes of the role's sex, a kind filters them, a search finds one by name;
    /// its detail collects it, which the role's collection (empty before) then lists.
    /// </summary>
    [Fact]
    public void TheLibraryFiltersSearchesAndCollects()
    {
        try
        {
            // other tests leave their own handbook rows
            HandbookInfoMgr.ParseHandbookData(File.OpenRead(Path.Combine(Application.dataPath, "Data/Handbook.txt")));
            // The tag table is reread as well, because EnterWorld's LoadTables rereads only the
            // item and tip tables.
            HandbookInfoMgr.ParseHandbookTagData(File.OpenRead(Path.Combine(Application.dataPath, "Data/HandbookTag.txt")));
            EnterWorld("Reader");
            // The sign-in board is pressed shut only once its rewards show.
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Do("press UI_World OnClickLibrary");
            Assert.True(WaitFor("UI_Handbook"), Show());
            Do("press UI_Handbook OnShowCloth");
            Assert.True(WaitForText("mLabelName  label \"Velvet Dress\""), Show("UI_Handbook"));
            Assert.DoesNotContain("Spiky Hair", Show("UI_Handbook"));
            // A new role has collected nothing, so its collection shows the none-collected label.
            Do("press UI_Handbook/Cloth/Library OnClickMyCollect");
            Assert.True(WaitFor("UI_Handbook/Cloth/Library/mLabelNoneCollect"), Show("UI_Handbook"));

            Do("press UI_Handbook/Cloth/Library/Types/Hair OnClick");
            Assert.True(WaitForText("mLabelName  label \"Curly Hair\""), Show("UI_Handbook"));
            Assert.DoesNotContain("Lace Top", Show("UI_Handbook/Cloth/Library/Grid"));
            Do("press UI_Handbook/Cloth OnClickSearch");
            Do("type UI_Handbook/Cloth/Search/mInputText Lace");
            Do("press UI_Handbook/Cloth/Search OnConfirmClick");
            Assert.True(WaitForText("mLabelName  label \"Lace Top\""), Show("UI_Handbook"));
            Assert.DoesNotContain("Curly Hair", Show("UI_Handbook/Cloth/Library/Grid"));

            // After the search, the first grid cell holds Lace Top.
            Do("press UI_Handbook/Cloth/Library/Grid/Cell0/Item(Clone) OnClickEvent");
            Assert.True(WaitForText("mLabelTag  label \"Mall\""), Show("UI_Handbook/Cloth/Detail"));
            // The count is read before collecting, so the wait below can require exactly one more,
            // such as 0 rising to 1.
            int collected = LoveDance.Client.Logic.Handbook.HandbookData.GetCollectmount(20203);
            Do("press UI_Handbook/Cloth/Detail OnClickCollect");
            // This polls the client's handbook data rather than the screen, for up to 10 seconds.
            Assert.True(EngineHost.RunUntil(delegate { return LoveDance.Client.Logic.Handbook.HandbookData.GetCollectmount(20203) == collected + 1; }, 10f));
            Do("press UI_Handbook/Cloth/Detail OnClickClose");
            Do("press UI_Handbook/Cloth/Library OnClickMyCollect");
            Assert.True(EngineHost.RunUntil(delegate { return TextScreen.Find("UI_Handbook/Cloth/Library/mLabelNoneCollect") == null; }, 10f), Show("UI_Handbook"));
            Assert.Contains("mLabelName  label \"Lace Top\"", Show("UI_Handbook/Cloth/Library/Grid"));
        }
        finally
        {
            // This runs even when an assert fails, so the next test starts from an emptied game.
            End();
        }
    }
}
