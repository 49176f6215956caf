using System.IO;
using LoveDance.Client.Common;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// The cloth effects from the world against the game server stand-in: res/Data/ClothEffect*.txt, the Star Blouse
/// (Starlight level 1) and the Starlight Seal a new role has.
/// </summary>
public class ClothEffectTests
{
    /// <summary>
    /// With the sign-in's gold the blouse's effect rises to level 2 (50 gold taken); the seal then puts level 1
    /// back on it, and is used up.
    /// </summary>
    [Fact]
    public void AClothsEffectRisesForGoldAndASealReplacesIt()
    {
        try
        {
            LoadClothEffectTables();
            EnterWorld("Sealer");
            Assert.True(WaitFor("UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone)"), Show());
            Do("press UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone) OnClickDay");
            Assert.True(EngineHost.RunUntil(delegate { return CommonLogicData.MainPlayer.RoleAttr.Money == 100; }, 10f));
            Do("press TipsBox/Box/BtnOK OnClick");
            Do("press UI_Signin OnClickCloseBtn");
            Do("press World OnClothEffectClick");
            Assert.True(WaitFor("UI_ClothEffect"), Show());
            Do("wait 1");

            Do("press UI_ClothEffect OnClickLevelUp");
            Do("press UI_ClothEffect/LevelUp OnClickPickItem");
            Do("press UI_ClothEffect/Pick OnChooseCoat");
            Assert.True(WaitForText("PickItem(Clone)/m_ItemName  label \"Star Blouse\""), Show("UI_ClothEffect"));
            Do("click UI_ClothEffect/Pick/Grid/Page/Slot0/PickItem(Clone)");
            Do("press UI_ClothEffect/Pick OnClickConfirm");
            Assert.True(WaitForText("m_LabelMoney  label \"50\""), Show("UI_ClothEffect"));
            Do("press UI_ClothEffect/LevelUp OnClickLevelUp");
            Assert.True(WaitForText("m_LabelEffect  label \"Starlight level 2\""), Show());
            Assert.Equal(50u, CommonLogicData.MainPlayer.RoleAttr.Money);
            Do("press UI_ClothEffectSuc OnClickClose");
            Do("press UI_ClothEffect/LevelUp OnClickClose");

            Do("press UI_ClothEffect OnClickReplace");
            Do("press UI_ClothEffect/Replace OnClickClothItem");
            Do("press UI_ClothEffect/Pick OnChooseCoat");
            Assert.True(WaitFor("UI_ClothEffect/Pick/Grid/Page/Slot0/PickItem(Clone)"), Show("UI_ClothEffect"));
            Do("click UI_ClothEffect/Pick/Grid/Page/Slot0/PickItem(Clone)");
            Do("press UI_ClothEffect/Pick OnClickConfirm");
            Do("press UI_ClothEffect/Replace OnClickSealItem");
            Assert.True(WaitForText("PickItem(Clone)/m_ItemName  label \"Starlight Seal\""), Show("UI_ClothEffect"));
            Do("click UI_ClothEffect/Pick/Grid/Page/Slot0/PickItem(Clone)");
            Do("press UI_ClothEffect/Pick OnClickConfirm");
            Do("press UI_ClothEffect/Replace OnClickReplace");
            Assert.True(WaitFor("TipsBox/Box/BtnYes"), Show());
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(WaitForText("m_LabelEffect  label \"Starlight level 1\""), Show());
            Assert.Null(CommonLogicData.MainPlayer.RoleItem.GetItemByType(40101));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// From the cloth effect window's library button, the handbook's suit of effects (half of its cloth types
    /// carried: the blouse's) is previewed in a colour; a like is kept by the server, whose count the preview shows
    /// when it opens again.
    /// </summary>
    [Fact]
    public void TheHandbookPreviewsASuitWithTheLikesTheServerKeeps()
    {
        try
        {
            LoadClothEffectTables();
            EnterWorld("Admirer");
            CloseSignin();
            Do("press World OnClothEffectClick");
            Assert.True(WaitFor("UI_ClothEffect"), Show());
            Do("wait 1");
            Do("press UI_ClothEffect OnClickLibrary");
            Assert.True(WaitFor("UI_Handbook"), Show());
            Do("press UI_Handbook OnShowClothEffect");
            Assert.True(WaitFor("UI_Handbook/ClothEffect/Library/Grid/Cell0/Suit(Clone)"), Show("UI_Handbook"));
            Assert.Contains("Cell0/Suit(Clone)/m_LabelProcess  label \"50%\"", Show("UI_Handbook/ClothEffect/Library"));
            Do("press UI_Handbook/ClothEffect/Library/Grid/Cell0/Suit(Clone) OnClickEvent");
            Assert.True(WaitForText("m_LabelSuitName  label \"Starlight\""), Show("UI_Handbook"));
            Do("press UI_Handbook/ClothEffect/Library OnClickDetail");
            Do("press UI_Handbook/ClothEffect/Detail/Rainbow/Red OnClickItem");
            Assert.True(WaitForText("mLabelDesc  label \"A trail of stars follows each step.\""), Show("UI_Handbook"));
            Assert.Contains("Level2/m_LabelLevel  label \"2\"", Show("UI_Handbook/ClothEffect/Preview"));
            int likes = int.Parse(TextScreen.Find("UI_Handbook/ClothEffect/Preview/mLabelLikeAmount").GetComponent<UILabel>().text);
            Do("press UI_Handbook/ClothEffect/Preview OnClickLike");
            Do("wait 1");
            Do("press UI_Handbook/ClothEffect/Preview OnClickClose");
            Do("press UI_Handbook/ClothEffect/Detail/Rainbow/Red OnClickItem");
            Assert.True(WaitForText("mLabelLikeAmount  label \"" + (likes + 1) + "\""), Show("UI_Handbook/ClothEffect/Preview"));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The server refuses a level-up the role has too little gold for, and a seal effect that no seal of the
    /// role gives the cloth's slot (the seal's trouser effect on the top).
    /// </summary>
    [Fact]
    public void TheServerRefusesTooLittleGoldAndAWrongSeal()
    {
        using (Peer peer = new Peer("Stitcher"))
        {
            ushort column = (ushort)Item_Column.ItemBagColumn_ClothCapsule;
            peer.Send(new GameMsg_C2S_LevelUpEffect { m_nColumn = column, m_nSlot = 0 });
            Assert.Equal(55, peer.Receive<GameMsg_S2C_LevelUpEffectFail>(GameMsgType.MSG_S2C_LevelUpEffectFail).m_nError);
            peer.Send(new GameMsg_C2S_ReplaceClothEffect { m_nClothColumn = column, m_nClothSlot = 0, m_nEffectId = 111 });
            Assert.Equal(2, peer.Receive<GameMsg_S2C_ReplaceClothEffectFail>(GameMsgType.MSG_S2C_ReplaceClothEffectFail).m_nError);
        }
    }

    /// <summary>
    /// Other tests leave their own cloth effect rows: res/'s are read again.
    /// </summary>
    static void LoadClothEffectTables()
    {
        string data = Path.Combine(Application.dataPath, "Data");
        EffectInfoMgr.m_ClothEffectStaticDataMgr.ParseClothEffectData(File.OpenRead(Path.Combine(data, "ClothEffect.txt")));
        EffectInfoMgr.m_ClothEffectStaticDataMgr.ParseClothEffectSealData(File.OpenRead(Path.Combine(data, "ClothEffectSeal.txt")));
        EffectInfoMgr.m_ClothEffectStaticDataMgr.ParseClothEffectSuitData(File.OpenRead(Path.Combine(data, "ClothEffectSuit.txt")));
        EffectInfoMgr.m_ClothEffectStaticDataMgr.ParseClothEffectColorData(File.OpenRead(Path.Combine(data, "ClothEffectColor.txt")));
    }
}
