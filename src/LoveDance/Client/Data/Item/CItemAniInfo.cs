namespace LoveDance.Client.Data.Item
{
    /// <summary>
    /// How an item animates; m_MoveState 1 means its wearer flies.
    /// </summary>
    public class CItemAniInfo
    {
        public int m_MoveState = 0;
    }
}
