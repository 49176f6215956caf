/*
 * Adds to DynamicPrefabMgr one DivorceNoticeMgr, created together with the instance and reachable
 * only through the read-only DivorceNotice property.
 */
namespace LoveDance.Client.Logic
{
    public partial class DynamicPrefabMgr
    {
        private readonly DivorceNoticeMgr m_DivorceNotice = new DivorceNoticeMgr();

        public DivorceNoticeMgr DivorceNotice
        {
            get { return m_DivorceNotice; }
        }
    }
}
