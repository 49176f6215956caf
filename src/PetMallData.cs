using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network.Pet;

/// <summary>
/// The pet mall: its goods of a kind (pet eggs, pet items) taken from the mall's goods, and the page
/// of pets offered for exchange with how many there are in all.
/// </summary>
public static class PetMallData
{
    private static int s_PetCount = 0;
    private static readonly List<PetExchangeInfo> s_PetExchangeInfos = new List<PetExchangeInfo>();

    public static int GetInfoCount(GoodsType type)
    {
        return GetGoods(type).Count;
    }

    /// <summary>
    /// At most count goods of the kind from the index start (fewer at the end).
    /// </summary>
    public static List<MallGood> GetRange(GoodsType type, int start, int count)
    {
        List<MallGood> goods = GetGoods(type);
        if (start >= goods.Count)
        {
            return new List<MallGood>();
        }
        return goods.GetRange(start, System.Math.Min(count, goods.Count - start));
    }

    private static List<MallGood> GetGoods(GoodsType type)
    {
        return MallGoodsData.GetGoodsListByTypeArray(new GoodsType[] { type }, GoodsCoinCategory.ALL);
    }

    public static int PetCount
    {
        get { return s_PetCount; }
    }

    public static List<PetExchangeInfo> PetExchangeInfos
    {
        get { return s_PetExchangeInfos; }
    }

    public static void SetPetCount(int petCount)
    {
        s_PetCount = petCount;
    }

    public static void ClearPetExchangeInfo()
    {
        s_PetExchangeInfos.Clear();
    }

    public static void AddPetExchangeInfo(PetExchangeInfo info)
    {
        s_PetExchangeInfos.Add(info);
    }
}
