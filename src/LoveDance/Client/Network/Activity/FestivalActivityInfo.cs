namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// A festival activity as the server sends it (open or not); m_HasSerialize once it has arrived.
    /// </summary>
    public class FestivalActivityInfo
    {
        public bool m_HasSerialize = false;
        public bool m_ActivityOpen = false;

        public virtual void doDecode(NetReadBuffer DataIn)
        {
            m_ActivityOpen = DataIn.GetBool();
        }
    }
}
