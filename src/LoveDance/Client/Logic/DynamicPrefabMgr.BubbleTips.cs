/*
 * Adds to the DynamicPrefabMgr singleton one BubbleTipsMgr, created together with the instance and
 * exposed read-only.
 */
namespace LoveDance.Client.Logic
{
    public partial class DynamicPrefabMgr
    {
        private readonly BubbleTipsMgr m_BubbleTips = new BubbleTipsMgr();

        public BubbleTipsMgr BubbleTips
        {
            get { return m_BubbleTips; }
        }
    }
}
