using LoveDance.Client.Common.Messengers;
using UnityEngine;

namespace LoveDance.Client.Logic
{
    /// <summary>
    /// Shows the hint bubble (the prefab BubbleTips, run by BubbleTipsControl) at a node.
    /// </summary>
    public class BubbleTipsMgr : DynamicPrefabMgrBase
    {
        protected override string PrefabName
        {
            get { return "BubbleTips"; }
        }

        protected override string EventDef
        {
            get { return "BUBBLETIPS_SHOW"; }
        }

        public void Attach(Transform parentNode, Vector3 bubbleLocal, BubblePos bubblePos, string strTips)
        {
            ShowPrefab(new Info_Bubble(parentNode, bubbleLocal, bubblePos, strTips));
        }

        /// <summary>
        /// Hides the bubble; a show still waiting for the prefab is dropped.
        /// </summary>
        public void Detach()
        {
            if (null == mGO)
            {
                if (null != mMono)
                {
                    mMono.OnStopShowPrefab();
                }
            }
            else
            {
                Messenger.Broadcast("BUBBLETIPS_HIDE", MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }
    }
}
