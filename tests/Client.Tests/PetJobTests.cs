using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// The pet jobs as a user goes them, from the world's pets building against the server stand-in.
/// </summary>
public class PetJobTests
{
    /// <summary>
    /// The program reads its tables once; other tests put their own pet rows in.
    /// </summary>
    static void LoadPetTables()
    {
        foreach (KeyValuePair<string, System.Action<Stream>> table in new Dictionary<string, System.Action<Stream>>
        {
            { "PetQuality.txt", PetMgr.ParsePetQualityData }, { "PetAttribute.txt", PetMgr.ParsePetAttributeData },
            { "PetFeedItem.txt", PetMgr.ParsePetFeedItemData }, { "PetEgg.txt", PetMgr.ParsePetEggData },
            { "PetPotential.txt", PetMgr.ParsePetPotentialData }, { "PetUpgrade.txt", PetMgr.ParsePetUpgradeData },
        })
        {
            using (Stream stream = File.OpenRead(Path.Combine(Application.dataPath, "Data", table.Key)))
            {
                table.Value(stream);
            }
        }
    }

    /// <summary>
    /// The world's sign-in board opened at entry: the first day signed for its gold, the board closed.
    /// </summary>
    internal static void SignIn()
    {
        Assert.True(WaitFor("UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone)"), Show());
        Do("press UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone) OnClickDay");
        Assert.True(WaitFor("TipsBox/Box/BtnOK"), Show());
        // the day's 100 gold follows the sign-in's answer
        Assert.True(EngineHost.RunUntil(delegate { return CommonLogicData.MainPlayer.RoleAttr.Money >= 100; }, 10f));
        Do("press TipsBox/Box/BtnOK OnClick");
        Do("press UI_Signin OnClickCloseBtn");
    }

    /// <summary>
    /// The first pet of the pet system chosen (its information shown) and carried, back in the pet room.
    /// </summary>
    static void CarryFirstPet()
    {
        Do("press PetRoom OnClickPetSystem");
        Assert.True(WaitFor("UI_PetSystem/List/Pets/Grid/Cell0/Item0/m_CheckBox"), Show("UI_PetSystem"));
        Do("click UI_PetSystem/List/Pets/Grid/Cell0/Item0/m_CheckBox");
        Assert.True(WaitForText("m_LabelNewName  label \"Kitty\""), Show("UI_PetSystem"));
        Assert.Contains("m_LabelAttribute  label \"Fire\"", Show("UI_PetSystem"));
        Do("press UI_PetSystem/Info/CarryBtn OnClick");
        Assert.True(WaitForText("label \"Your pet follows you now.\""), Show());
        Do("press TipsBox/Box/BtnOK OnClick");
        Do("press UI_PetSystem/CloseBtn OnClick");
    }

    /// <summary>
    /// One of the pet mall's items (its items tab; the n-th goods, from 1) bought with gold, one or the count of
    /// another of the input's checkboxes (Five, Ten).
    /// </summary>
    static void BuyPetItem(string name, int n, string count = null)
    {
        Do("press PetRoom OnClickMall");
        Assert.True(WaitFor("UI_PetMall/Store/ItemTab"), Show());
        Do("press UI_PetMall/Store/ItemTab OnClick");
        Assert.True(WaitForText("m_txtName  label \"" + name + "\""), Show("UI_PetMall"));
        Do("press UI_PetMall/Store/List/Grid/Cell0/Items/Item(Clone)" + (n > 1 ? "#" + n : "") + " OnClick");
        if (count != null)
        {
            Do("click UI_PetMall/Store/InputNum/" + count);
        }
        Do("press UI_PetMall/Store/InputNum/OKBtn OnClick");
        Assert.Contains("label \"Buy it?\"", Show("TipsBox"));
        Do("press TipsBox/Box/BtnYes OnClick");
        Assert.True(WaitForText("label \"Bought. It is in your bag.\""), Show());
        Do("press TipsBox/Box/BtnOK OnClick");
        Do("press UI_PetMall/CloseBtn OnClick");
    }

    /// <summary>
    /// The carried pet fed all the first food listed (a count over what the bag holds).
    /// </summary>
    static void FeedAll()
    {
        Do("press PetRoom OnClickFeeding");
        Assert.True(WaitFor("UI_PetFeeding/List/Grid/Cell0/Items/Food(Clone)"), Show("UI_PetFeeding"));
        Do("press UI_PetFeeding/List/Grid/Cell0/Items/Food(Clone) OnClick");
        Do("type UI_PetFeeding/InputNum/m_InputNum 99");
        Do("press UI_PetFeeding/InputNum/ConfirmBtn OnClick");
        Do("press UI_PetFeeding/FeedBtn OnClick");
        Assert.True(WaitForText("label \"Your pet enjoyed it.\""), Show());
        Do("press TipsBox/Box/BtnOK OnClick");
        Do("press UI_PetFeeding/CloseBtn OnClick");
    }

    /// <summary>
    /// The carried pet's quality improved (stones in the bag), its effect run to the end.
    /// </summary>
    static void Improve(string quality)
    {
        Do("press PetRoom OnClickQuality");
        Assert.True(WaitFor("UI_PetImproveQuality/ImproveBtn"), Show());
        // the stones and gold it takes come from the server: the button is pressed once they have
        Assert.True(EngineHost.RunUntil(delegate { return !MsgWaitControl.IsWaiting; }, 10f), Show());
        Do("press UI_PetImproveQuality/ImproveBtn OnClick");
        Do("press TipsBox/Box/BtnYes OnClick");
        Assert.True(WaitForText("TipBox/m_LabelTips  label \"Its quality rose!\""), Show());
        Assert.Contains("m_LabelQuality  label \"" + quality + "\"", Show("UI_PetImproveQuality/TipBox"));
        Do("press UI_PetImproveQuality/TipBox/OKBtn OnClick");
        Do("press UI_PetImproveQuality/CloseBtn OnClick");
    }

    /// <summary>
    /// A new role in the pet room: the sign-in's gold, the guide's egg and the way to the hatched pet.
    /// </summary>
    internal static void HatchGuideEgg()
    {
        LoadPetTables();
        SignIn();
        Do("press World OnPetsClick");
        Assert.True(WaitFor("UI_PetRoom/HelpBtn"), Show());
        Do("press UI_PetRoom/HelpBtn OnClick");
        Do("press UI_PetGuide/BoxCollider OnClick");
        Do("press UI_PetRoom/HelpCloseBtn OnClick");
        Do("press UI_PetGuide/BoxCollider OnClick");
        Assert.True(WaitForText("m_LabelItemName  label \"Cat Egg\""), Show());
        Do("press UI_PetGuide/TipsWithIcon/OKBtn OnClick");
        Do("press UI_PetGuide/BoxCollider OnClick");
        Do("press PetRoom OnClickHatch");
        Assert.True(WaitForText("m_LabelName  label \"Cat Egg\""), Show());
        Do("click UI_PetHatchEgg/List/Grid/Cell0/Eggs/Egg(Clone)");
        Assert.True(WaitForText("label \"Takes 00:05\""), Show());
        Do("press PetRoom OnClickHatchBeginHatch");
        Do("press TipsBox/Box/BtnYes OnClick");
        // the incubator counts the egg's seconds down in the frame loop, then the server has it hatched
        Assert.True(EngineHost.RunUntil(() => Show("PetRoom").Contains("m_GridCountDown/2  sprite maohao") && !Show("PetRoom").Contains("m_GridCountDown/4  sprite 0"), 10f), Show("PetRoom"));
        Assert.True(EngineHost.RunUntil(() => Show("PetRoom").Contains("m_GridCountDown/4  sprite 0"), 20f), Show("PetRoom"));
        EngineHost.Run(1.5f);
        Do("press PetRoom OnClickOpenEgg");
        Assert.True(WaitForText("label \"Kitty has hatched!\""), Show());
        Do("press UI_PetHatchEgg/OpenEgg/SureBtn OnClick");
        Do("press UI_PetHatchEgg/CloseBtn OnClick");
    }

    [Fact]
    public void AHatchedPetIsChosenInThePetSystemAndFollowsItsRoleWithItsName()
    {
        try
        {
            EnterWorld("Keeper");
            HatchGuideEgg();
            CarryFirstPet();
            Do("press UI_PetRoom/BackBtn OnClick");
            Assert.True(WaitForText("m_PetTitle(Clone)/m_NameLabel  label \"Kitty\""), Show());
            Assert.Contains("m_LabelName  label \"[00ff00]Keeper[-]\"", Show("MainPlayer"));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The carried pet's dance skill trained twice from the sign-in's gold (less the hatching's), then refused
    /// by the server once the gold is short.
    /// </summary>
    [Fact]
    public void TrainingASkillIsPaidFromTheRolesGoldAndRefusedWhenItIsShort()
    {
        try
        {
            EnterWorld("Trainer");
            HatchGuideEgg();
            CarryFirstPet();
            Do("press PetRoom OnClickSkill");
            Assert.True(WaitForText("m_LabelMoneyCount  label \"20\""), Show("UI_PetSkillTraining"));
            for (int level = 2; level <= 3; ++level)
            {
                Do("press UI_PetSkillTraining/Training/TrainBtn OnClick");
                Assert.True(WaitForText("m_LabelCurLevel  label \"Level " + level + "\""), Show());
                Do("press TipsBox/Box/BtnOK OnClick");
            }
            Assert.Equal(30u, CommonLogicData.MainPlayer.RoleAttr.Money);
            Do("press UI_PetSkillTraining/Training/TrainBtn OnClick");
            Assert.Contains("label \"Not enough gold: 10 more. Train anyway?\"", Show("TipsBox"));
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(WaitForText("label \"Not enough gold to train this skill.\""), Show());
            Assert.Equal(30u, CommonLogicData.MainPlayer.RoleAttr.Money);

            // Level 4 still trains to the top level 5.
            GameServer.Role role = GameServer.Program.World.FindRole("Trainer");
            GameServer.Program.World.Locked(() => role.Money = 1000);
            Do("press TipsBox/Box/BtnOK OnClick");
            Do("press UI_PetSkillTraining/Training/TrainBtn OnClick");
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(WaitForText("m_LabelCurLevel  label \"Level 4\""), Show());
            Assert.DoesNotContain("TrainBtn  button (disabled)", Show("UI_PetSkillTraining"));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The carried pet's trained skill back to level 1 by the reset tab for 50 gold; a second reset, the gold
    /// short, refused by the server.
    /// </summary>
    [Fact]
    public void ResettingTheSkillsIsPaidFromTheRolesGold()
    {
        try
        {
            EnterWorld("Resetter");
            HatchGuideEgg();
            CarryFirstPet();
            Do("press PetRoom OnClickSkill");
            Assert.True(WaitFor("UI_PetSkillTraining/Training/TrainBtn"), Show());
            Do("press UI_PetSkillTraining/Training/TrainBtn OnClick");
            Assert.True(WaitForText("m_LabelCurLevel  label \"Level 2\""), Show());
            Do("press TipsBox/Box/BtnOK OnClick");
            Do("click UI_PetSkillTraining/ResetTab");
            Assert.True(WaitForText("Reset/m_LabelMoneyCount  label \"50\""), Show("UI_PetSkillTraining"));
            Do("press UI_PetSkillTraining/Reset/ResetBtn OnClick");
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(WaitForText("label \"The skills were reset.\""), Show());
            Do("press TipsBox/Box/BtnOK OnClick");
            Assert.True(WaitForText("Reset/m_LabelCurLevel  label \"Level 1\""), Show("UI_PetSkillTraining"));
            Assert.Equal(10u, CommonLogicData.MainPlayer.RoleAttr.Money);
            Do("press UI_PetSkillTraining/Reset/ResetBtn OnClick");
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.Contains("label \"Not enough gold: 40 more. Train anyway?\"", Show("TipsBox"));
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(WaitForText("label \"Not enough gold to reset the skills.\""), Show());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The pet mall lists the mall's eggs; one bought with the sign-in's gold is among the eggs to hatch.
    /// </summary>
    [Fact]
    public void AnEggBoughtInThePetMallIsListedForHatching()
    {
        try
        {
            EnterWorld("EggBuyer");
            LoadPetTables();
            SignIn();
            uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;
            Do("press World OnPetsClick");
            Assert.True(WaitFor("UI_PetRoom/HelpBtn"), Show());
            Do("press PetRoom OnClickMall");
            Assert.True(WaitForText("m_txtName  label \"Dog Egg\""), Show("UI_PetMall"));
            Assert.Contains("m_txtName  label \"Cat Egg\"", Show("UI_PetMall"));
            Do("press UI_PetMall/Store/List/Grid/Cell0/Items/Item(Clone) OnClick");
            Assert.True(WaitForText("m_txtPay  label \"Costs 30 gold\""), Show("UI_PetMall"));
            Do("press UI_PetMall/Store/InputNum/OKBtn OnClick");
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(WaitForText("label \"Bought. It is in your bag.\""), Show());
            Assert.Equal(gold - 30, CommonLogicData.MainPlayer.RoleAttr.Money);
            Do("press TipsBox/Box/BtnOK OnClick");
            Do("press UI_PetMall/CloseBtn OnClick");
            Do("press PetRoom OnClickHatch");
            Assert.True(WaitForText("m_LabelName  label \"Cat Egg\""), Show("UI_PetHatchEgg"));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The carried pet's feeding lists no food at first; two biscuits bought in the pet mall, fed one at a time,
    /// raise the pet's experience and then its level to its quality's top. Improving its quality then takes a
    /// quality stone: refused without one, done with one bought in the mall.
    /// </summary>
    [Fact]
    public void FoodRaisesTheCarriedPetToItsTopLevelAndAStoneImprovesItsQuality()
    {
        try
        {
            EnterWorld("Feeder");
            HatchGuideEgg();
            CarryFirstPet();
            Do("press PetRoom OnClickFeeding");
            Assert.True(WaitForText("label \"You have no food for experience: buy some in the pet mall.\""), Show("UI_PetFeeding"));
            Do("press UI_PetFeeding/CloseBtn OnClick");

            BuyPetItem("Pet Biscuit", 1);
            BuyPetItem("Pet Biscuit", 1);

            Do("press PetRoom OnClickFeeding");
            Assert.True(WaitForText("m_LabelItemCount  label \"2\""), Show("UI_PetFeeding"));
            string[] after = { "Experience 80/100", "Level 2" };
            foreach (string shown in after)
            {
                Do("press UI_PetFeeding/List/Grid/Cell0/Items/Food(Clone) OnClick");
                Do("press UI_PetFeeding/InputNum/ConfirmBtn OnClick");
                Do("press UI_PetFeeding/FeedBtn OnClick");
                Assert.True(WaitForText("label \"Your pet enjoyed it.\""), Show());
                Do("press TipsBox/Box/BtnOK OnClick");
                Assert.True(WaitForText("label \"" + shown + "\""), Show("UI_PetFeeding"));
            }
            Do("press UI_PetFeeding/CloseBtn OnClick");

            Do("press PetRoom OnClickQuality");
            Assert.True(WaitForText("m_LabelMoneyCount  label \"20\""), Show("UI_PetImproveQuality"));
            Do("press UI_PetImproveQuality/ImproveBtn OnClick");
            Assert.Contains("label \"Improve Kitty from White to Green?\"", Show("TipsBox"));
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(WaitForText("label \"You don't have enough quality stones.\""), Show());
            Do("press TipsBox/Box/BtnOK OnClick");
            Do("press UI_PetImproveQuality/CloseBtn OnClick");
            BuyPetItem("Quality Stone", 3);
            Improve("Green");
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// Upgrading takes a crystal (without one the button is off) and a pet of the top quality at its top level
    /// (refused by the window below it); the pet raised there (the festival's gold, biscuits and stones from the
    /// pet mall), the upgrade is paid with the crystal and 50 gold.
    /// </summary>
    [Fact]
    public void APetOfTheTopQualityAndLevelIsUpgradedWithACrystalAndGold()
    {
        try
        {
            EnterWorld("Upgrader");
            HatchGuideEgg();
            CarryFirstPet();
            Do("press PetRoom OnClickUpgrade");
            Assert.True(WaitForText("m_LabelItemCount  label \"not enough\""), Show("UI_PetUpgrade"));
            Assert.Contains("UI_PetUpgrade/UpgradeBtn  button (disabled)", Show("UI_PetUpgrade"));
            Do("press UI_PetUpgrade/CloseBtn OnClick");

            Do("press UI_PetRoom/BackBtn OnClick");
            Assert.True(WaitFor("UI_World/m_BtnLuckDraw"), Show());
            Do("press World OnXuliangClick");
            Assert.True(WaitForText("label \"Wishes left: 3\""), Show());
            for (int gift = 1; gift <= 3; ++gift)
            {
                uint before = CommonLogicData.MainPlayer.RoleAttr.Money;
                // the gifts left move up: the first button holds the next one
                Do("click UI_ActivityXuliang/Gifts/Gift1");
                Assert.True(EngineHost.RunUntil(() => CommonLogicData.MainPlayer.RoleAttr.Money == before + 100 * gift, 10f), Show());
            }
            Do("press World OnPetsClick");
            Assert.True(WaitFor("UI_PetRoom/BackBtn"), Show());
            BuyPetItem("Quality Stone", 3);
            BuyPetItem("Quality Stone", 3);
            BuyPetItem("Quality Stone", 3);
            BuyPetItem("Upgrade Crystal", 4);
            Do("press PetRoom OnClickUpgrade");
            Assert.True(WaitForText("m_LabelItemCount  label \"enough\""), Show("UI_PetUpgrade"));
            Do("click UI_PetUpgrade/UpgradeBtn");
            Assert.True(WaitForText("label \"Improve the pet to the top quality first.\""), Show("TipsBox"));
            Do("press TipsBox/Box/BtnOK OnClick");
            Do("press UI_PetUpgrade/CloseBtn OnClick");
            // each level's experience, 100 a level: 2 biscuits (80 each) to level 2, 10 to 4, 15 to 6
            BuyPetItem("Pet Biscuit", 1);
            BuyPetItem("Pet Biscuit", 1);
            FeedAll();
            Improve("Green");
            BuyPetItem("Pet Biscuit", 1, "Ten");
            FeedAll();
            Improve("Blue");
            BuyPetItem("Pet Biscuit", 1, "Ten");
            BuyPetItem("Pet Biscuit", 1, "Five");
            FeedAll();

            uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;
            Do("press PetRoom OnClickUpgrade");
            Assert.True(WaitForText("m_LabelMoneyCount  label \"50\""), Show("UI_PetUpgrade"));
            Do("click UI_PetUpgrade/UpgradeBtn");
            Assert.Contains("label \"Upgrade Kitty to Bud?\"", Show("TipsBox"));
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(WaitForText("TipBox/m_LabelTips  label \"Its upgrade rose!\""), Show("UI_PetUpgrade"));
            Assert.Equal(gold - 50, CommonLogicData.MainPlayer.RoleAttr.Money);
            Assert.Equal(0u, CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(42002));
        }
        finally
        {
            End();
        }
    }
}
