using System.IO;
using System.Text;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using Xunit;

public class StaticDataTests
{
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
        Assert.Equal((int)ItemCloth_Type.ItemCloth_Type_Body, shirt.GetClothPos());
        Assert.True(ItemDataMgr.GetByID(20001).IsWeddingRing());
        Assert.Equal(50, ItemDataMgr.GetByID(30001).m_aGeneMap[(ushort)1]);

        Assert.Null(ItemDataMgr.GetByID(12345));
        Assert.Equal(4, ItemDataMgr.Count);
    }

    [Fact]
    public void NumericalItemsAreFoundByTheirNumericalType()
    {
        LoadItems();

        Assert.Equal(90004u, ItemDataMgr.GetByNumType(ItemNumerical_Type.EXP).m_nType);
        Assert.Null(ItemDataMgr.GetByNumType(ItemNumerical_Type.Honor));
    }

    [Fact]
    public void VehiclesAreFoundByIdAndByTheItemThatGivesThem()
    {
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

        Assert.Equal("White Shirt x3", ItemDataMgr.GetItemNameAndCount(10001, 3, 0));
        Assert.Equal(string.Empty, ItemDataMgr.GetItemNameAndCount(4242, 1, 0));
    }
}
