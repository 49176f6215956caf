namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// Why unlocking a badge or badge effect failed (0 is success).
    /// </summary>
    public enum DanceGroup_TanhuiUnlockResult : byte
    {
        DanceGroup_TanhuiUnlockFaile_NoEnoughRes = 1,
        DanceGroup_TanhuiUnlockFaile_HasUnlocked = 2,
    }
}
