namespace LoveDance.Client.Logic.Activity
{
    /// <summary>
    /// The activity types, as the byte each activity record starts with.
    /// </summary>
    public static class ActivityType
    {
        public const byte Charge = 1;
        public const byte ItemReward = 2;
        public const byte HourlyOnline = 3;
        public const byte PlainText = 4;
        public const byte MallShare = 5;
        public const byte StudioShare = 6;
        public const byte MedalUseMoney = 7;
        public const byte MedalBuyPackage = 8;
        public const byte OnLineTime = 9;
        public const byte RedEnvelope = 10;
        public const byte Proprietary = 12;
        public const byte SpendReward = 15;
    }
}
