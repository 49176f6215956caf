/*
 * Shows and hides a function-guide prefab. Each public Show method fixes a FunctionGuideShowType
 * and forwards its extra arguments in a set order. The private ShowGuide packs everything into a
 * FunctionGuideInfo and hands it to the base class's ShowPrefab. The prefab resource and the show
 * event name reach the base through the two overrides. Detach either stops the pending show
 * through mMono when no prefab object exists yet, or broadcasts FUNCTIONGUIDE_HIDE.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic.GuideArrow;

namespace LoveDance.Client.Logic.Guide
{
    // 具有引导功能的game脚本挂载引导预制的点上
    public class FunctionGuideMgr : DynamicPrefabMgrBase
    {
        protected override string PrefabName
        {
            get { return CommonDef.FUNCTIONGUIDE_PREFAB_RES; }
        }

        protected override string EventDef
        {
            get { return "FUNCTIONGUIDE_SHOW"; }
        }

        public void ShowGuide(string tips, bool canStop, IFunctionHandler handler, string addTxt)
        {
            ShowGuide(tips, FunctionGuideShowType.Dialog, canStop, handler, addTxt);
        }

        // 屏幕外指引小箭头
        public void ShowGuideWithArrow(string tips, bool canStop, IFunctionHandler handler,
                                        Transform arrowNode, GuideArrowDir dir, GameLayer arrowLayer, string addTxt)
        {
            // The extra values go into mParams as arrow node, direction, layer, then text, which
            // differs from the finger and long-press forms; whatever reads mParams has to follow
            // each show type's own order.
            ShowGuide(tips, FunctionGuideShowType.DialogWithArrow, canStop, handler, arrowNode, dir, arrowLayer, addTxt);
        }

        // 手指指引小箭头
        public void ShowGuideWithFinger(string tips, bool canStop, IFunctionHandler handler,
            Transform arrowNode, Vector3 screenTL, Vector3 screenBR, GuideArrowDir dir, GameLayer arrowLayer)
        {
            ShowGuide(tips, FunctionGuideShowType.DialogWithFinger, canStop, handler, arrowNode, screenTL, screenBR, dir, arrowLayer);
        }

        public void ShowGuideWithLongPress(string tips, bool canStop, IFunctionHandler handler,
            Transform arrowNode, Vector3 screenTL, Vector3 screenBR, GuideArrowDir dir, GameLayer arrowLayer)
        {
            ShowGuide(tips, FunctionGuideShowType.DialogWithLongPress, canStop, handler, arrowNode, screenTL, screenBR, dir, arrowLayer);
        }

        private void ShowGuide(string tips, FunctionGuideShowType showType, bool canStop, IFunctionHandler handler, params object[] param)
        {
            FunctionGuideInfo info = new FunctionGuideInfo(tips, showType, canStop, handler, param);
            ShowPrefab(info);
        }

        #region microedit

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
                Messenger.Broadcast("FUNCTIONGUIDE_HIDE", MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }

        #endregion
    }
}
