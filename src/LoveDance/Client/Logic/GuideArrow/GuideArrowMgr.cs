/*
 * Shows and hides a guide-arrow prefab aimed at a target Transform. The four AttachGuideArrow
 * overloads fill in defaults, Vector3.zero for both screen corners and GameLayer.UI for the layer,
 * before Attach packs the values into an Info_GuideArrow and passes it to the base class's
 * ShowPrefab. DettachGuideArrow stops the pending show through mMono when no prefab object exists
 * yet, and otherwise broadcasts GUIDEARROW_HIDE.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic.Guide;

namespace LoveDance.Client.Logic.GuideArrow
{
    public class GuideArrowMgr : DynamicPrefabMgrBase
    {
        protected override string PrefabName
        {
            get { return CommonDef.GUIDEARROW_PREFAB_RES; }
        }

        protected override string EventDef
        {
            get { return "GUIDEARROW_SHOW"; }
        }

        // 箭头对准node，并紧跟node
        public void AttachGuideArrow(Transform arrowNode, GuideArrowDir arrowDir, 
            Vector3 screenTL, Vector3 screenBR, GameLayer arrowLayer)
        {
            Attach(arrowNode, arrowDir, screenTL, screenBR, arrowLayer);
        }

        public void AttachGuideArrow(Transform arrowNode, GuideArrowDir arrowDir, 
            Vector3 screenTL, Vector3 screenBR)
        {
            Attach(arrowNode, arrowDir, screenTL, screenBR, GameLayer.UI);
        }

        public void AttachGuideArrow(Transform arrowNode, GuideArrowDir arrowDir, 
            GameLayer arrowLayer)
        {
            // Both screen corners are left at Vector3.zero, the same as the two-argument overload,
            // which also defaults the layer to GameLayer.UI.
            Attach(arrowNode, arrowDir, Vector3.zero, Vector3.zero, arrowLayer);
        }

        public void AttachGuideArrow(Transform arrowNode, GuideArrowDir arrowDir)
        {
            Attach(arrowNode, arrowDir, Vector3.zero, Vector3.zero, GameLayer.UI);
        }


        private void Attach(Transform arrowNode, GuideArrowDir arrowDir, 
            Vector3 screenTL, Vector3 screenBR, GameLayer arrowLayer)
        {
            Info_GuideArrow info = new Info_GuideArrow(arrowNode, arrowDir, screenTL, screenBR, arrowLayer);
            ShowPrefab(info);
        }

        #region microedit

        public void DettachGuideArrow()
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
                Messenger.Broadcast("GUIDEARROW_HIDE", MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }

        #endregion
    }
}
