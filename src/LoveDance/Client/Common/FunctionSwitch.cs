namespace LoveDance.Client.Common
{
    /// <summary>
    /// Ids of the functions the server turns on or off; SystemManager keeps their state by id.
    /// </summary>
    public enum FunctionSwitch : ushort
    {
        Recharge = 1,
        PetSystem = 2,
        HideForIos = 3,
        ClothEffect = 4,
        Handbook = 5,
        Vehicle = 6,
        MagicLamp = 7,
        LBS = 8,
        DanceGroupCeremony = 9,
        Share = 10,
        Voice = 11,
        DanceGroupChallenge = 12,
        Medal = 13,
        MagicArray = 14,
        Transfrom = 15,
        BuffBar = 16,
        NewDivorce = 17,
        WeddingHall = 18,
        SpecialMall = 19,
        Ranking = 20,
        LuckyDraw = 21,
    }
}
