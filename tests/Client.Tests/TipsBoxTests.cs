/*
 * Creates the extra UI prefab and drives its single tips box through TipsBoxMgr, clicking buttons
 * through UICamera. A box shown while one is open is queued, and closing one shows the next.
 */
using LoveDance.Client.Logic.Tips;
using UnityEngine;
using Xunit;

public class TipsBoxTests
{
    static Transform Setup()
    {
        // A fresh engine gives each test one new prefab, and the Box child starts hidden.
        EngineHost.Reset();
        GameObject extra = (GameObject)Object.Instantiate(Resources.Load("UI/UIExtra", typeof(GameObject)));
        return extra.transform.Find("TipsBox/Box");
    }

    static string Text(Transform box, string path)
    {
        return box.Find(path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void OkBoxShowsTheTextAndCallsBackOnOk()
    {
        Transform box = Setup();
        Assert.False(box.gameObject.activeSelf);

        int calls = 0;
        TipsBoxMgr.ShowOKTipsBox("Please enter your account.", delegate { ++calls; });
        Assert.True(box.gameObject.activeSelf);
        Assert.Equal("Please enter your account.", Text(box, "Tips"));
        Assert.True(box.Find("BtnOK").gameObject.activeSelf);
        Assert.False(box.Find("BtnYes").gameObject.activeSelf);

        // a second box waits for the first
        TipsBoxMgr.ShowOKTipsBox("Second", "Fine", null);
        Assert.Equal("Please enter your account.", Text(box, "Tips"));

        // The click runs the first callback once and brings up the queued text with its own button
        // label; the second box has no callback, so the count stays 1.
        Assert.True(UICamera.Click(box.Find("BtnOK").gameObject));
        Assert.Equal(1, calls);
        Assert.Equal("Second", Text(box, "Tips"));
        Assert.Equal("Fine", Text(box, "BtnOK/Label"));

        Assert.True(UICamera.Click(box.Find("BtnOK").gameObject));
        Assert.False(box.gameObject.activeSelf);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void YesNoBoxCallsTheButtonPressedWithItsData()
    {
        Transform box = Setup();
        object yes = null;
        object no = null;
        // Yes keeps its own label; y and n are the data passed to the callbacks.
        TipsBoxMgr.ShowYesNoTipsBox("Leave the room?", delegate (object d) { yes = d; }, "y", delegate (object d) { no = d; }, "n");
        Assert.True(box.Find("BtnYes").gameObject.activeSelf);
        Assert.True(box.Find("BtnNo").gameObject.activeSelf);
        Assert.False(box.Find("BtnOK").gameObject.activeSelf);
        Assert.Equal("Yes", Text(box, "BtnYes/Label"));

        // Only the No callback runs, with its data, and the box closes.
        UICamera.Click(box.Find("BtnNo").gameObject);
        Assert.Null(yes);
        Assert.Equal("n", no);
        Assert.False(box.gameObject.activeSelf);

        TipsBoxMgr.ShowYesNoTipsBox("Again?", delegate { yes = "called"; });
        // HideAllTipsBox closes the box without calling any callback.
        TipsBoxMgr.HideAllTipsBox();
        Assert.False(box.gameObject.activeSelf);
        Assert.Null(yes);
    }
}
