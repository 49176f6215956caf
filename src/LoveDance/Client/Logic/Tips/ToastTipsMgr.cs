/*
 * Shows short toast messages by packing text, display time and optional offset, position or finish
 * callback into a ToastTipInfo and handing it to ShowPrefab from the base class under the
 * TOASTTIPS_SHOW event. Every overload funnels into ShowToast(ToastTipInfo), which keeps at most
 * one pending caller callback in s_OnFinishToast. The callback in the info is swapped for
 * HandleOnFinish so the caller's callback runs through this class exactly once.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;

namespace LoveDance.Client.Logic.Tips
{
    public class ToastTipsMgr : DynamicPrefabMgrBase
    {
        protected override string EventDef { get { return "TOASTTIPS_SHOW"; } }
        protected override string PrefabName { get { return CommonDef.TOAST_TIPS_PREFAB_RES; } }

        public void ShowToast(string tips)
        {
            // A toast with no explicit delay uses 1 second.
            ToastTipInfo info = new ToastTipInfo(tips, 1f);
            ShowToast(info);
        }
        public void ShowToast(string tips, float delay)
        {
            ToastTipInfo info = new ToastTipInfo(tips, delay);
            ShowToast(info);
        }
        public void ShowToast(string tips, float delay, OnFinishToast onFinishToast)
        {
            ToastTipInfo info = new ToastTipInfo(tips, delay);
            info.m_OnFinishToast = onFinishToast;
            ShowToast(info);
        }
        public void ShowToast(string tips, float delay, Vector2 offset)
        {
            ToastTipInfo info = new ToastTipInfo(tips, delay);
            info.m_TipsOffset = offset;
            ShowToast(info);
        }
        public void ShowToast(string tips, float delay, ToastPos pos)
        {
            ToastTipInfo info = new ToastTipInfo(tips, delay);
            info.m_TipsPos = pos;
            ShowToast(info);
        }
        public void ShowToast(ToastTipInfo info)
        {
            // Fires the previous toast's pending callback before replacing it, so showing a new
            // toast early still completes the old one instead of losing its callback.
            HandleOnFinish();
            s_OnFinishToast = info.m_OnFinishToast;
            // The prefab only sees HandleOnFinish; the caller's delegate is held in
            // s_OnFinishToast until the toast finishes or is superseded.
            info.m_OnFinishToast = HandleOnFinish;
            ShowPrefab(info);
        }
        private void HandleOnFinish() 
        {
            // The field is cleared before invoking, so a callback that shows another toast cannot
            // re-enter and fire the same callback twice.
            OnFinishToast temp = s_OnFinishToast;
            s_OnFinishToast = null;
            if (temp != null) temp();
        }
        private OnFinishToast s_OnFinishToast;
    }
}
