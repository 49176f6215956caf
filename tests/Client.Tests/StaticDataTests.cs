/*
 * Tests the static table managers, which parse tab-separated text (a header row, then one row per
 * record) into lookups by id and other keys. Each test builds its table as a string in memory and
 * parses it. The item tests reload ItemTable before checking, because other tests and the server
 * rows add to the same item table. Lookups on keys a table lacks are expected to give null or an
 * empty string.
 */
using System.IO;
using System.Text;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using Xunit;

public class StaticDataTests
{
    /// <summary>
    /// A header row and four items: a shirt, a wedding ring, an exp card whose Genes cell 1:50
    /// holds one gene, and a class 3 Experience item.
    /// </summary>
    const string ItemTable =
        "ID\tName\tIcon\tAtlas\tIntro\tClass\tEquipType\tSubType\tSexNeed\tIsNew\tClothEffect\tClothColor\tMatune\tGenes\n" +
        "10001\tWhite Shirt\ticon_shirt\tatlas_cloth\tA plain shirt.\t1\t1\t2\t0\t1\t0\t0\t0\t\n" +
        "20001\tWedding Ring\ticon_ring\tatlas_badge\t\t1\t2\t1\t0\t0\t0\t0\t0\t\n" +
        "30001\tExp Card\ticon_exp\tatlas_item\t\t2\t0\t0\t0\t0\t0\t0\t604800\t1:50\n" +
        "90004\tExperience\ticon_expnum\tatlas_item\t\t3\t4\t0\t0\t0\t0\t0\t0\t\n";

    static void LoadItems()
    {
        ItemDataMgr.ParseItemData(new MemoryStream(Encoding.UTF8.GetBytes(ItemTable)));
    }

    [Fact]
    public void ItemsAreFoundByIdAndUnknownIdsAreNull()
    {
        LoadItems();

        CItemInfo shirt = ItemDataMgr.GetByID(10001);
        Assert.NotNull(shirt);
        Assert.Equal("White Shirt", shirt.m_strName);
        Assert.True(shirt.IsCloth());
        Assert.False(shirt.IsBadge());
        // The shirt reports the body cloth position.
        Assert.Equal((int)ItemCloth_Type.ItemCloth_Type_Body, shirt.GetClothPos());
        Assert.True(ItemDataMgr.GetByID(20001).IsWeddingRing());
        // The Genes cell 1:50 becomes a gene entry keyed 1 whose first parameter is 50.
        Assert.Equal(50, ((GeneInfo)ItemDataMgr.GetByID(30001).m_aGeneMap[(ushort)1]).m_nParam1);

        Assert.Null(ItemDataMgr.GetByID(12345));
        // The four rows give a count of 4.
        Assert.Equal(4, ItemDataMgr.Count);
    }

    [Fact]
    public void ItemsTheServerSendsAreAddedToTheTable()
    {
        LoadItems();
        string rows = "ID\tName\n10001\tOther Shirt\n10077\tNew Hat\n";
        // Rows sent by the server are added to the loaded table: 10077 is new and is added, 10001
        // keeps its loaded name, and the count grows to 5.
        new LoveDance.Client.Logic.Ress.CItemInfoDataLoader().AddDataFromBuffer(Encoding.UTF8.GetBytes(rows));

        Assert.Equal("New Hat", ItemDataMgr.GetByID(10077).m_strName);
        Assert.Equal("White Shirt", ItemDataMgr.GetByID(10001).m_strName);
        Assert.Equal(5, ItemDataMgr.Count);
    }

    [Fact]
    public void NumericalItemsAreFoundByTheirNumericalType()
    {
        LoadItems();

        // The Experience row answers the EXP lookup; no row matches Honor, so that lookup gives
        // null.
        Assert.Equal(90004u, ItemDataMgr.GetByNumType(ItemNumerical_Type.EXP).m_nType);
        Assert.Null(ItemDataMgr.GetByNumType(ItemNumerical_Type.Honor));
    }

    [Fact]
    public void VehiclesAreFoundByIdAndByTheItemThatGivesThem()
    {
        // Vehicles are looked up both by their own id and by the item type that gives them; id 0
        // and item 10001 match no row.
        VehicleMgr.ParseVehicleData(new MemoryStream(Encoding.UTF8.GetBytes(
            "ID\tItemType\tName\tMaxPassenger\n1\t40001\tScooter\t1\n2\t40002\tTandem\t2\n")));

        Assert.Equal("Tandem", VehicleMgr.GetVehicleInfoByID(2).m_strVehicleName);
        Assert.Equal(1u, VehicleMgr.GetVehicleInfoByItemType(40001).m_nVehicleID);
        Assert.Null(VehicleMgr.GetVehicleInfoByID(0));
        Assert.Null(VehicleMgr.GetVehicleInfoByItemType(10001));
    }

    [Fact]
    public void NameAndCountOfUnknownItemIsEmpty()
    {
        LoadItems();

        // The name and count are joined as the name, " x" and the count, and an unknown id yields
        // an empty string.
        Assert.Equal("White Shirt x3", ItemDataMgr.GetItemNameAndCount(10001, 3, 0));
        Assert.Equal(string.Empty, ItemDataMgr.GetItemNameAndCount(4242, 1, 0));
    }

    static MemoryStream Table(string text)
    {
        return new MemoryStream(Encoding.UTF8.GetBytes(text));
    }

    [Fact]
    public void WeddingSceneEffectIsTheHighestBlessStepReached()
    {
        // The rows are listed highest first. A lookup returns the highest step not above the
        // value: 99 is below every step, 100 and 499 land on 100, and 9000 lands on 500.
        EffectInfoMgr.ParseWeddingSceneEffectData(Table(
            "BlessValue\tEffect\n500\teffect_gold\n100\teffect_silver\n"));
        EffectInfoMgr.ParseTuanhuiEffectData(Table("ID\tName\n3\tbadge_fire\n"));

        Assert.Null(EffectInfoMgr.GetWeddingSceneEffectInfoByBlessValue(99));
        Assert.Equal("effect_silver", EffectInfoMgr.GetWeddingSceneEffectInfoByBlessValue(100).m_EffectName);
        Assert.Equal("effect_silver", EffectInfoMgr.GetWeddingSceneEffectInfoByBlessValue(499).m_EffectName);
        Assert.Equal("effect_gold", EffectInfoMgr.GetWeddingSceneEffectInfoByBlessValue(9000).m_EffectName);
        Assert.Equal("badge_fire", EffectInfoMgr.GetTuanhuiEffectInfoById(3).m_name);
        Assert.Null(EffectInfoMgr.GetTuanhuiEffectInfoById(4));
    }

    [Fact]
    public void PetCapsAreTheTablesHighestAndUnknownPotentialIsNull()
    {
        // The top quality is the highest Quality value, 3, even though its row is not the last
        // one.
        PetMgr.ParsePetQualityData(Table("Quality\tName\n1\tCommon\n3\tRare\n2\tGood\n"));
        PetMgr.ParsePetUpgradeData(Table("Upgrade\tName\tEffect\n1\tStar\tpet_star\n"));
        PetMgr.ParsePetPotentialData(Table("ID\tMaxQuality\tMaxUpgrade\n7\t2\t1\n"));

        Assert.Equal(3, PetMgr.PetTopQuality);
        Assert.Equal(1, PetMgr.PetTopUpgrade);
        Assert.Equal("Good", PetMgr.GetPetQualityName(2));
        // A quality with no row gives an empty name.
        Assert.Equal(string.Empty, PetMgr.GetPetQualityName(9));
        Assert.Equal("pet_star", PetMgr.GetPetUpgradeEffectName(1));
        Assert.Equal(2, PetMgr.GetPetPotentialInfoByID(7).m_nPetMaxQuality);
        Assert.Null(PetMgr.GetPetPotentialInfoByID(8));
    }

    [Fact]
    public void StudioBackdropsAndGroupPosesBelongToTheirTheme()
    {
        // Theme row 3 is the one StudioType.Lover looks up, since that lookup returns this row's
        // required level of 10.
        StudioInfoMgr.ParseStudioThemeData(Table(
            "ID\tRequiredLevel\tRequiredItemCount\tRenewItemCount\tMaxPlayer\n3\t10\t2\t1\t2\n"));
        // Backdrops 1 and 3 belong to theme 3 and come back in table order; backdrop 2 belongs to
        // theme 1.
        StudioInfoMgr.ParseStudioBGData(Table("ID\tTheme\tTexture\n1\t3\tbg_beach\n2\t1\tbg_room\n3\t3\tbg_night\n"));
        StudioInfoMgr.ParseStudioGroupActionData(Table(
            "ID\tTheme\tIcon\tConsumeItemCount\tPos1Ani\tPos2Ani\tPos3Ani\tPos4Ani\n5\t3\ticon_hug\t1\thug_a\thug_b\t\t\n"));

        Assert.Equal(10, StudioInfoMgr.GetThemeInfoByID((uint)StudioType.Lover).m_RequiredLevel);
        Assert.Null(StudioInfoMgr.GetThemeInfoByID((uint)StudioType.Star));
        Assert.Equal(new[] { "bg_beach", "bg_night" },
            StudioInfoMgr.GetThemeListBGInfo(StudioType.Lover).ConvertAll(bg => bg.m_strTexture).ToArray());
        Assert.Single(StudioInfoMgr.GetThemeGroupActionList(StudioType.Lover));
        Assert.Empty(StudioInfoMgr.GetThemeGroupActionList(StudioType.Single));
        // Pose slots count from 0, so slot 1 is hug_b. Slot 4 lies past the four pose columns and
        // gives an empty name, as does the unknown action 6.
        Assert.Equal("hug_b", StudioInfoMgr.GetGroupActionNameByPos(5, 1));
        Assert.Equal(string.Empty, StudioInfoMgr.GetGroupActionNameByPos(5, 4));
        Assert.Equal(string.Empty, StudioInfoMgr.GetGroupActionNameByPos(6, 0));
    }

    [Fact]
    public void HandbookEntriesCarryTheirTagListsAndUnknownTagsAreEmpty()
    {
        HandbookInfoMgr.ParseHandbookTagData(Table("ID\tName\n1\tCute\n2\tCool\n"));
        // Pipe-separated cells become lists: Tags 1|2|5 and Recommended 20001|30001.
        HandbookInfoMgr.ParseHandbookData(Table(
            "ID\tItemType\tEffectLevel\tTags\tGetWay\tRecommended\n10001\t10001\t2\t1|2|5\tMall\t20001|30001\n"));

        LoveDance.Client.Data.Handbook.CHandbookInfo info = HandbookInfoMgr.GetHandBookInfo(10001);
        Assert.Equal(new uint[] { 1, 2, 5 }, info.mListTag.ToArray());
        Assert.Equal(new uint[] { 20001, 30001 }, info.mListRecommendedGroups.ToArray());
        Assert.Null(HandbookInfoMgr.GetHandBookInfo(10002));
        Assert.Equal("Cool", HandbookInfoMgr.GetHandbookTagName(2));
        // Tag 5 is in the entry's tag list but has no row in the tag table, so its name is empty.
        Assert.Equal(string.Empty, HandbookInfoMgr.GetHandbookTagName(5));
    }
}
