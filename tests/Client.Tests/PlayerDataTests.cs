/*
 * Tests two static stores. The sign-in data sets each day's reward type from its money and its
 * item's table row, and tracks which days still need signing. The cool-down data counts down each
 * cool-down tag as Update receives elapsed seconds. Each test first parses a small tab-separated
 * item table, because the reward types and the cool-down values come from the items parsed there.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.CoolDownData;
using LoveDance.Client.Logic.Signin;
using LoveDance.Client.Network;
using LoveDance.Client.Network.SignIn;
using Xunit;

public class PlayerDataTests
{
    /// <summary>
    /// Builds one sign-in day with a money amount and an item id; every other field keeps its
    /// default.
    /// </summary>
    static SigninParam Day(uint dayId, SigninState state, uint money, uint itemId)
    {
        SigninParam day = new SigninParam();
        day.m_nDayId = dayId;
        day.m_SigninState = state;
        day.m_nMoney = money;
        day.m_Item.m_nItemID = itemId;
        return day;
    }

    [Fact]
    public void SigningADayMarksItSignedAndRewardTypesFollowTheReward()
    {
        ItemDataMgr.ParseItemData(new MemoryStream(Encoding.UTF8.GetBytes(
            "ID\tName\tClass\tEquipType\tSubType\n10001\tWhite Shirt\t1\t1\t2\n30001\tExp Card\t2\t0\t0\n")));
        List<SigninParam> days = new List<SigninParam>
        {
            Day(1, SigninState.PartSign, 100, 0),
            Day(2, SigninState.NeedSign, 0, 10001),
            Day(3, SigninState.NotYet, 0, 30001),
            Day(4, SigninState.NotYet, 0, 99999),
        };
        SigninData.SerializeSigninData(days, 30, 1, System.DateTime.Now, string.Empty);

        // Traced: day 1 has money, so Money; 10001 has Class 1, so Cloth; 30001 has Class 2, so
        // Prop; 99999 is not in the table, so Error; and no money with an empty item gives None.
        Assert.Equal(SigninRewardType.Money, days[0].m_RewardType);
        Assert.Equal(SigninRewardType.Cloth, days[1].m_RewardType);
        Assert.Equal(SigninRewardType.Prop, days[2].m_RewardType);
        Assert.Equal(SigninRewardType.Error, days[3].m_RewardType);
        Assert.Equal(SigninRewardType.None, SigninData.GetRewardType(0, 0, new RewardItemElem()));
        // Day 2 is NeedSign, so signing is needed until SetSigned(2) turns that day into PartSign.
        Assert.True(SigninData.NeedToSign());

        SigninData.SetSigned(2);
        Assert.Equal(SigninState.PartSign, days[1].m_SigninState);
        Assert.Equal(2u, SigninData.AlreadySigned);
        Assert.False(SigninData.NeedToSign());
        // Day id 31 matches no day, and the lookup returns days.Count, 4 here.
        Assert.Equal(days.Count, SigninData.GetIdByDayIdInAwards(31));
    }

    [Fact]
    public void CoolDownsOfAnItemsGroupCountDownInWholeSecondsAndExpire()
    {
        ItemDataMgr.ParseItemData(new MemoryStream(Encoding.UTF8.GetBytes(
            "ID\tName\tClass\tCoolDownTag\tCoolDownTime\n30002\tPotion\t2\t4\t3\n")));
        CItemInfo info = ItemDataMgr.GetByID(30002);
        // ClearData empties the store and resets the loaded flag that SerializeCoolDownData sets.
        CoolDownData.ClearData();
        Assert.False(CoolDownData.IsCoolDownDataLoaded);
        ItemCoolDown potion = new ItemCoolDown();
        potion.m_nCoolDownTag = info.m_nCoolDownTag;
        potion.m_nCoolDownTime = info.m_nCooldownTime;
        CoolDownData.SerializeCoolDownData(new List<ItemCoolDown> { potion });

        Assert.True(CoolDownData.IsCoolDownDataLoaded);
        // Traced: with a 3-second cool-down, the tag reads 3 after 0.5 s, 1 after 2.5 s and 0
        // after 3 s, so the time left is rounded up to whole seconds; tag 5 was never set and
        // reads 0.
        CoolDownData.Update(0.5f);
        Assert.Equal(3, CoolDownData.GetCoolDownTime(4));
        CoolDownData.Update(2.0f);
        Assert.Equal(1, CoolDownData.GetCoolDownTime(4));
        CoolDownData.Update(0.5f);
        Assert.Equal(0, CoolDownData.GetCoolDownTime(4));
        Assert.Equal(0, CoolDownData.GetCoolDownTime(5));
    }
}
