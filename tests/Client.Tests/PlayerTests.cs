/*
 * Tests the main player's item store, its creation from the server's role packet, the body built
 * from worn items, and the cloth effect and handbook tables. Each item test first parses the
 * shared Items table into ItemDataMgr, since the store and the body look up type ids there. The
 * tests then build packets with NetWriteBuffer in decoder order. MainPlayerItem is filled by
 * SerializeItem and then changed by refresh messages, and the body and the seeds all read from
 * that same store.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LoveDance.Client.Common;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Data.Handbook;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Logic.Handbook;
using LoveDance.Client.Network.Handbook;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using UnityEngine;
using Xunit;

// The role's items as the server's packets and refreshes give them, the body built from them, and
// the cloth effect tables.
public class PlayerTests
{
    /// <summary>
    /// Rows with Class 1 are cloth, and SubType places them: 2 is the body top and 12 the suit, the
    /// same numbers the cloth effect table's ClothType uses below.
    /// </summary>
    const string Items =
        "ID\tName\tAtlas\tClass\tEquipType\tSubType\n" +
        "10001\tPlain Top\ttop_plain\t1\t1\t2\n" +
        "10002\tStar Top\ttop_star\t1\t1\t2\n" +
        "10012\tStar Suit\tsuit_star\t1\t1\t12\n" +
        "30001\tExp Card\t\t2\t0\t0\n" +
        "40101\tStar Seal\t\t2\t7\t0\n";

    /// <summary>
    /// Writes one item record: column, slot index, type id, count and an int 0, plus the effect id
    /// for the three cloth types only. The refresh tests empty a slot by writing type 0 with count
    /// 0.
    /// </summary>
    static void PutItem(NetWriteBuffer w, Item_Column column, ushort index, uint type, ushort count, uint effect)
    {
        w.PutUShort((ushort)column);
        w.PutUShort(index);
        w.PutUInt(type);
        w.PutUShort(count);
        w.PutInt(0);
        if (type == 10001 || type == 10002 || type == 10012)
        {
            w.PutUInt(effect);
        }
    }

    // A default top, the star top worn with effect 101, the suit in the bag, two stacks of cards, a seal.
    static MainPlayerItem Bag()
    {
        ItemDataMgr.ParseItemData(new MemoryStream(Encoding.UTF8.GetBytes(Items)));
        NetWriteBuffer w = new NetWriteBuffer();
        // Six items, then a trailing ushort 0 that the store reads after the list.
        w.PutUShort(6);
        PutItem(w, Item_Column.ItemPlayerColumn_DefaultCloth, 2, 10001, 1, 0);
        PutItem(w, Item_Column.ItemPlayerColumn_ClothCapsule, 2, 10002, 1, 101);
        PutItem(w, Item_Column.ItemBagColumn_ClothCapsule, 0, 10012, 1, 0);
        PutItem(w, Item_Column.ItemBagColumn_Expandable, 0, 30001, 3, 0);
        PutItem(w, Item_Column.ItemBagColumn_Expandable, 1, 30001, 2, 0);
        PutItem(w, Item_Column.ItemBagColumn_Expandable, 2, 40101, 1, 0);
        w.PutUShort(0);
        MainPlayerItem bag = new MainPlayerItem();
        // The 2 passed here shows up below as the badge column's count; the role packet later sets
        // that count to 3 from its Attribute section.
        bag.InitItemList(2);
        bag.SerializeItem(new NetReadBuffer(w.ToArray()));
        return bag;
    }

    static T Decode<T>(GameMsgType type, NetWriteBuffer body) where T : GameMsgBase
    {
        GameMsgBase msg = GameMsgFactory.CreateMsg((ushort)type);
        Assert.True(msg.doDecode(new NetReadBuffer(body.ToArray())));
        return (T)msg;
    }

    /// <summary>
    /// Exhausts a coroutine in one go without stepping the engine; whatever it yields is ignored.
    /// </summary>
    static void Run(IEnumerator itor)
    {
        while (itor.MoveNext())
        {
        }
    }

    [Fact]
    public void RefreshesReplaceSlotsAndABareSlotShowsTheDefaultCloth()
    {
        MainPlayerItem bag = Bag();
        // The body's related equip is the worn star top, whose current equip carries effect 101;
        // the two card stacks add up to 3 + 2 = 5.
        Assert.Equal(10002u, bag.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Body).ItemInfo.m_nType);
        Assert.Equal(101u, bag.GetCurrentEquip(ItemCloth_Type.ItemCloth_Type_Body).m_EffectId);
        Assert.Equal(5u, bag.GetAllItemTotalCount(30001));
        Assert.Equal(2, bag.GetItemList(Item_Column.ItemPlayerColumn_Badge).Count);

        // the star top is taken off: its slot is emptied
        NetWriteBuffer w = new NetWriteBuffer();
        // A single refresh: a header of the column, 10002 and a ushort 1, then the new record,
        // which is empty, for slot 2.
        w.PutUShort((ushort)Item_Column.ItemPlayerColumn_ClothCapsule);
        w.PutUInt(10002);
        w.PutUShort(1);
        PutItem(w, Item_Column.ItemPlayerColumn_ClothCapsule, 2, 0, 0, 0);
        bag.OnRefreshItem(Decode<GameMsg_S2C_RefreshItem>(GameMsgType.MSG_S2C_RefreshItem, w));
        // With the capsule slot empty, GetCurrentEquip returns null, while GetRelatedEquip falls
        // back to the default top, 10001.
        Assert.Null(bag.GetCurrentEquip(ItemCloth_Type.ItemCloth_Type_Body));
        Assert.Equal(10001u, bag.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Body).ItemInfo.m_nType);

        // a card stack is used up and the top goes to the bag
        w = new NetWriteBuffer();
        // Batch refresh with two records. The empty record clears the stack of 3 cards in slot 0,
        // which leaves 2, and 10002 lands in bag slot 1.
        w.PutUShort(2);
        PutItem(w, Item_Column.ItemBagColumn_Expandable, 0, 0, 0, 0);
        PutItem(w, Item_Column.ItemBagColumn_ClothCapsule, 1, 10002, 1, 101);
        bag.OnBatchRefreshItem(Decode<GameMsg_S2C_BatchRefreshItem>(GameMsgType.MSG_S2C_BatchRefreshItem, w));
        Assert.Equal(2u, bag.GetAllItemTotalCount(30001));
        Assert.Equal((ushort)Item_Column.ItemBagColumn_ClothCapsule, bag.GetItemColumn(10002));
        Assert.Equal((ushort)1, bag.GetItemSlot(10002));
    }

    static NetWriteBuffer Attribute(uint roleID, string name, byte badgeGrids)
    {
        NetWriteBuffer a = new NetWriteBuffer();
        a.PutUInt(roleID);
        a.PutPerfixString(name);
        a.PutByte(2);
        a.PutByte(1);
        a.PutUShort(3);
        a.PutUInt(120);
        a.PutUInt(900);
        a.PutUInt(50);
        a.PutUInt(20);
        a.PutByte(4);
        a.PutBool(true);
        a.PutPerfixString("20000101");
        a.PutPerfixString("hi");
        a.PutByte(badgeGrids);
        a.PutUShort(0);
        a.PutUInt(0);
        a.PutInt(0);
        a.PutBool(true);
        a.PutBool(false);
        a.PutByte(1);
        a.PutBool(false);
        a.PutUInt(0);
        a.PutInt(1);
        a.PutPerfixString("Line 1");
        a.PutBool(true);
        a.PutUInt(1);
        a.PutBool(false);
        return a;
    }

    [Fact]
    public void TheRoleEntersTheWorldWithItsAttributesItemsAndGenes()
    {
        EngineHost.Reset();
        ItemDataMgr.ParseItemData(new MemoryStream(Encoding.UTF8.GetBytes(Items)));
        NetWriteBuffer items = new NetWriteBuffer();
        items.PutUShort(1);
        PutItem(items, Item_Column.ItemPlayerColumn_ClothCapsule, 2, 10002, 1, 0);
        items.PutUShort(1);
        // After the one worn item: a count of 1, then progress for id 1, with 40 as its complete
        // progress and seven colour values 0, 10, ... 60, so index 6 reads 6 * 10 = 60.
        items.PutUInt(1);
        items.PutUShort(40);
        for (int i = 0; i < 7; ++i)
        {
            items.PutUShort((ushort)(i * 10));
        }
        NetWriteBuffer genes = new NetWriteBuffer();
        // Gene section: one gene, id 8, with parameter 3, read back as AllGene[8].nParam1.
        genes.PutUShort(1);
        genes.PutUShort(8);
        genes.PutInt(3);

        NetWriteBuffer w = new NetWriteBuffer();
        w.PutPerfixString("alice_1");
        // Three named sections, each written as its name, a ushort byte length and its bytes.
        w.PutUShort(3);
        foreach (KeyValuePair<string, NetWriteBuffer> buffer in new Dictionary<string, NetWriteBuffer> { { "Attribute", Attribute(42, "Alice", 3) }, { "Item", items }, { "Gene", genes } })
        {
            w.PutPerfixString(buffer.Key);
            w.PutUShort((ushort)buffer.Value.Length);
            w.PutBytes(buffer.Value.ToArray());
        }
        // Creating the player makes it CommonLogicData.MainPlayer and takes MainPlayerID from the
        // Attribute section's role id, 42.
        PlayerBase player = PlayerManager.CreateMainPlayerLogic(Decode<GameMsg_S2C_CreateRoleSuc>(GameMsgType.MSG_S2C_CreateRoleSuc, w));

        Assert.Same(player, CommonLogicData.MainPlayer);
        Assert.Equal(42u, CommonLogicData.MainPlayerID);
        Assert.False(player.RoleAttr.IsBoy);
        Assert.Equal("Line 1", player.RoleAttr.CurLineName);
        Assert.True(player.RoleAttr.HasFinishItemBagGuide());
        Assert.Equal(3, player.RoleItem.GetItemList(Item_Column.ItemPlayerColumn_Badge).Count);
        Assert.Equal(10002u, player.RoleItem.GetCurrentEquip(ItemCloth_Type.ItemCloth_Type_Body).ItemInfo.m_nType);
        Assert.Equal(40u, player.RoleItem.GetClothEffectHandbookcProgress(1).m_CompleteProgress);
        Assert.Equal(60, player.RoleItem.GetClothEffectSevenColorProgress(1).m_ColorProgress[6]);
        // An id with no progress sent reads 0 instead of failing.
        Assert.Equal(0u, player.RoleItem.GetClothEffectHandbookcProgress(9).m_CompleteProgress);
        Assert.Equal(3, player.RoleGene.AllGene[8].nParam1);
    }

    [Fact]
    public void TheBodyWearsTheItemsAndASuitTakesOffTheTop()
    {
        EngineHost.Reset();
        MainPlayerItem bag = Bag();
        NewPlayer player = new GameObject("Role").AddComponent<NewPlayer>();
        // The attributes and the Bag store are set by hand before CreatePhysics, which builds the
        // body from the worn items.
        player.RoleAttr = new PlayerAttr();
        player.RoleItem = bag;
        Run(player.CreatePhysics(true));
        Assert.True(player.BodyCreated);
        Assert.Equal(10002u, player.GetBodyPartItem(ItemCloth_Type.ItemCloth_Type_Body));
        Assert.True(player.HasClothEffect(ItemCloth_Type.ItemCloth_Type_Body));

        CEquipItem suit = (CEquipItem)bag.GetItemByType(10012);
        // Loading the suit with its ExcludeItems takes the top off (Body reads 0), and the suit
        // part appears as a child named suit_star.clh.
        Run(player.LoadBodyPartAsync(10012, ItemCloth_Type.ItemCloth_Type_Suit, "suit_star.clh", suit.ItemInfo.ExcludeItems, false));
        Assert.Equal(10012u, player.GetBodyPartItem(ItemCloth_Type.ItemCloth_Type_Suit));
        Assert.Equal(0u, player.GetBodyPartItem(ItemCloth_Type.ItemCloth_Type_Body));
        Assert.NotNull(player.RoleBody.transform.Find("suit_star.clh"));

        // Reverting restores the worn items: the suit goes and the top 10002 comes back.
        Run(player.RevertBodyAsync(false));
        Assert.Equal(0u, player.GetBodyPartItem(ItemCloth_Type.ItemCloth_Type_Suit));
        Assert.Equal(10002u, player.GetBodyPartItem(ItemCloth_Type.ItemCloth_Type_Body));

        // one scene style at a time
        player.CurrentStyle = PlayerStyleType.World;
        Assert.IsType<PlayerWorldStyle>(player.RoleStyle);
        player.CurrentStyle = PlayerStyleType.Room;
        // After switching to Room, one engine step passes before the test checks that RoleStyle is
        // the room style and that a single PlayerStyle component remains.
        EngineHost.Step();
        Assert.IsType<PlayerRoomStyle>(player.RoleStyle);
        Assert.Single(player.GetComponents<PlayerStyle>());
    }

    [Fact]
    public void SealsGiveTheEffectOfTheClothSlotAndSeedsKeepWhatFits()
    {
        MainPlayerItem bag = Bag();
        ClothEffectStaticDataMgr mgr = EffectInfoMgr.m_ClothEffectStaticDataMgr;
        // Traced: 101 is level 1 for ClothType 2 and leads to 102; it costs 500 money and 30001:2,
        // or 250 and 30001:1 at the discount. 102 ends its line with NextEffect 0, and 121 is the
        // suit's effect.
        mgr.ParseClothEffectData(new MemoryStream(Encoding.UTF8.GetBytes(
            "EffectID\tLevel\tClothType\tSuitID\tRelatedItem\tNextEffect\tCostMoneyType\tCostMoney\tCostItems\tDiscountMoney\tDiscountItems\n" +
            "101\t1\t2\t1\t10002\t102\t1\t500\t30001:2\t250\t30001:1\n" +
            "102\t2\t2\t1\t10002\t0\t0\t0\t\t0\t\n" +
            "121\t1\t12\t1\t10012\t0\t0\t0\t\t0\t\n")));
        // The seal maps cloth types to effects as type:effect pairs split by a bar, here 2 to 101
        // and 12 to 121.
        mgr.ParseClothEffectSealData(new MemoryStream(Encoding.UTF8.GetBytes(
            "ItemType\tLevel\tSuitID\tClothType\tEffects\n40101\t1\t1\t1\t2:101|12:121\n")));
        mgr.ParseClothEffectSuitData(new MemoryStream(Encoding.UTF8.GetBytes(
            "SuitID\tName\tDesc\tIcon\tPreviewTex\n1\tStarlight\t\t\t\n")));

        ClothEffectSealInfo seal = mgr.GetClothEffectSealInfo(40101);
        Assert.Equal(121u, seal.GetEffectId(ItemCloth_Type.ItemCloth_Type_Suit));
        // Hair is not among the seal's pairs, so it yields 0.
        Assert.Equal(0u, seal.GetEffectId(ItemCloth_Type.ItemCloth_Type_Hair));
        Assert.Equal(102u, mgr.GetNextLevelEffect(101).m_EffectID);
        ClothEffectLevelUpInfo levelUp = mgr.GetLevelUpInfo(101);
        Assert.Equal(500u, levelUp.m_LevelUpCostInfo.m_LevelCostMoneyNum);
        Assert.Equal(1, levelUp.m_DiscountsLevelUpCostInfo.m_ListLevelCostItem[0].m_nCount);
        // 102 has no next level, so it has no level-up info.
        Assert.Null(mgr.GetLevelUpInfo(102));
        // Suit 1's keys, 1 and 2, match the Level column of its effects.
        Assert.Equal(new ushort[] { 1, 2 }, new List<ushort>(mgr.GetSuitMgr(1).DicClothEffectInfo.Keys).ToArray());

        // the worn top has effect 101 already: the seal offers it nothing new, the suit a new one
        Assert.Empty(new ClothEfffectReplaceSealSeed(bag, ItemCloth_Type.ItemCloth_Type_Body, 101).GetSealList());
        Assert.Single(new ClothEfffectReplaceSealSeed(bag, ItemCloth_Type.ItemCloth_Type_Suit, 0).GetSealList());
        // The star top, whose effect 101 has level-up info, is the only item offered; the suit in
        // the bag has effect 0.
        List<CItemBase> levelUps = new ClothEffectLevelUpSeed(bag).GetClothList();
        Assert.Single(levelUps);
        Assert.Equal(10002u, levelUps[0].ItemInfo.m_nType);

        // 999 is in no table and is dropped; 101 and 121 share suit 1, so they form one group
        // named Starlight with two effects.
        List<ClothEffect_GroupUIInfo> groups = ClothEffectData.ParseClothEffectInfo(new List<uint> { 101, 121, 999 });
        Assert.Single(groups);
        Assert.Equal("Starlight", groups[0].m_SuitInfo.m_strName);
        Assert.Equal(2, groups[0].m_ListEffect.Count);
    }

    /// <summary>
    /// One page of costume handbook data with a single entry (id, likes and two more ints) and a
    /// flag saying whether this is the last page.
    /// </summary>
    static GameMsg_S2C_RequestHandbookCostumeInfo CostumePage(uint id, int likes, bool end)
    {
        NetWriteBuffer w = new NetWriteBuffer();
        w.PutUShort(1);
        w.PutUInt(id);
        w.PutInt(likes);
        w.PutInt(0);
        w.PutInt(1);
        w.PutBool(end);
        return Decode<GameMsg_S2C_RequestHandbookCostumeInfo>(GameMsgType.MSG_S2C_RequestHandbookCostumeInfo, w);
    }

    [Fact]
    public void TheHandbookListsTheSexsCostumesOfATypeByLikes()
    {
        ItemDataMgr.ParseItemData(new MemoryStream(Encoding.UTF8.GetBytes(
            "ID\tName\tClass\tEquipType\tSubType\tSexNeed\n" +
            "10001\tShort Hair\t1\t1\t0\t1\n10201\tWhite Tee\t1\t1\t2\t1\n20201\tPink Blouse\t1\t1\t2\t2\n30201\tHoodie\t1\t1\t2\t0\n")));
        HandbookInfoMgr.ParseHandbookData(new MemoryStream(Encoding.UTF8.GetBytes(
            "ID\tItemType\tEffectLevel\tTags\tGetWay\tRecommended\n" +
            "10001\t10001\t1\t\t\t\n10201\t10201\t1\t\t\t\n20201\t20201\t1\t\t\t\n30201\t30201\t2\t\t\t\n")));
        HandbookData.DestroyData();
        // A page with end false leaves HasGetHandbookInfo unset; only the page with end true marks
        // the data as complete.
        HandbookData.Serialize(CostumePage(30201, 5, false));
        Assert.False(HandbookData.HasGetHandbookInfo);
        HandbookData.Serialize(CostumePage(10201, 2, true));
        Assert.True(HandbookData.HasGetHandbookInfo);

        HandbookSeed boyTops = new HandbookSeed(EffectLevel.All, HandbookClothTypeFilter.Coat, HandbookSortType.Like, true);
        List<CHandbookInfo> list = boyTops.GetHandbookInfoList();
        // Traced: the list holds the two costumes the pages sent, 30201 with 5 likes ahead of
        // 10201 with 2.
        Assert.Equal(new uint[] { 30201, 10201 }, list.ConvertAll(info => info.ID).ToArray());

        // 10201 goes from 2 to 6 likes and now leads; a dislike change of -3 leaves the count at
        // 0, not below it.
        HandbookData.ChangeHandbookLikeAmount(10201, 4);
        HandbookData.ChangeHandbookDislikeAmount(10201, -3);
        Assert.Equal(0, HandbookData.GetDislikeAmount(10201));
        Assert.Equal(10201u, boyTops.GetHandbookInfoList()[0].ID);
        // Only 30201 has EffectLevel 2, so the Lv2 filter across all types gives one entry.
        Assert.Single(new HandbookSeed(EffectLevel.Lv2, HandbookClothTypeFilter.All, HandbookSortType.NewFront, false).GetHandbookInfoList());
    }
}
