using System.IO;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// The item bag's arranging, from the start.
/// </summary>
public class ItemBagJobTests
{
    /// <summary>
    /// A long press on a bag item starts arranging; the item marked goes to the storage at the finish and
    /// back. The storage, last shown on its page 2, shows the page of its items, and its pages turn from there.
    /// </summary>
    [Fact]
    public void ALongPressMovesAnItemToTheStorageAndBack()
    {
        try
        {
            EnterWorld("Mover");
            StringWriter errors = LogErrors();
            CloseSignin();
            Do("press UI_World/PersonalBoard/m_BoardControl OnClickBagBtn");
            string horn = "UI_ItemBag/Bag/List/Grid/Cell0/Item(Clone)#3";
            Assert.True(WaitFor(horn), Show());
            Do("press UI_ItemBag OnClickSwitch");
            Do("press UI_ItemBag/Store/Grid DragNext");
            Assert.True(WaitForText("mLabelPage  label \"2/2\""), Show("UI_ItemBag/Store"));
            Do("press UI_ItemBag OnClickSwitch");

            Do("hold " + horn + " 1");
            Do("click " + horn + "/m_BtnToStore");
            Do("press UI_ItemBag OnClickArrangeFinish");
            Assert.True(WaitForText("label \"1 item(s) put in the storage.\""), Show());
            Do("press UI_ItemBag OnClickSwitch");
            Assert.True(WaitForText("m_NameLabel  label \"Big Horn\""), Show("UI_ItemBag"));
            Assert.Contains("m_LabelStoreCount  label \"1/10\"", Show("UI_ItemBag/Store"));
            Assert.Contains("mLabelPage  label \"1/2\"", Show("UI_ItemBag/Store"));
            Do("press UI_ItemBag/Store/Grid DragNext");
            Assert.True(WaitForText("mLabelPage  label \"2/2\""), Show("UI_ItemBag/Store"));
            Do("press UI_ItemBag/Store/Grid DragPrevious");
            Assert.True(WaitForText("mLabelPage  label \"1/2\""), Show("UI_ItemBag/Store"));
            Assert.Contains("m_LabelName  label \"Big Horn\"", Show("UI_ItemBag/Store"));
            Do("press UI_ItemBag OnClickSearch");
            Do("type UI_ItemBag/Search/m_inputText Horn");
            Do("press UI_ItemBag/Search OnConfirmClick");
            Assert.DoesNotContain("Nothing found.", Show());

            string stored = "UI_ItemBag/Store/Grid/Cell0/StoreItem(Clone)";
            Do("hold " + stored + " 1");
            Do("click " + stored + "/m_BtnToItemBag");
            Do("press UI_ItemBag OnClickArrangeFinish");
            Assert.True(WaitForText("label \"1 item(s) put back in the bag.\""), Show());
            Assert.Contains("m_LabelStoreCount  label \"0/10\"", Show("UI_ItemBag/Store"));
            Assert.DoesNotContain("[Exception]", errors.ToString());
        }
        finally
        {
            End();
        }
    }
}
