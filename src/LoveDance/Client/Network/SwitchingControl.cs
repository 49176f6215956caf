using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using UnityEngine;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The screen that covers a change of scene or screen (login, world, room...) and shows a
    /// loading hint meanwhile. ShowSwitching puts it up, HideSwitching takes it down; what is
    /// attached with AttachWaitEnd runs once it is down (at once when it is not up). It lives in the
    /// UIExtra view, created at start by ClientResourcesMgr.InitGameLoader.
    /// </summary>
    public class SwitchingControl : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_Cover;
        [SerializeField]
        private UILabel m_LabelTips;

        private static SwitchingControl s_Instance = null;
        private static bool s_bSwitching = false;
        private static readonly List<Callback> s_WaitEndCallbacks = new List<Callback>();

        private void Awake()
        {
            s_Instance = this;
            m_Cover.SetActive(s_bSwitching);
        }

        private void OnDestroy()
        {
            if (s_Instance == this)
            {
                s_Instance = null;
            }
        }

        /// <summary>
        /// Puts the cover up with a new hint; ends after the frame it was drawn in, so that what
        /// follows runs under it.
        /// </summary>
        public static IEnumerator ShowSwitching()
        {
            s_bSwitching = true;
            if (s_Instance != null)
            {
                s_Instance.m_LabelTips.text = LoadingTipsMgr.GetRandomTip();
                s_Instance.m_Cover.SetActive(true);
            }
            yield return null;
        }

        /// <summary>
        /// Takes the cover down and runs what waited for it.
        /// </summary>
        public static void HideSwitching()
        {
            s_bSwitching = false;
            if (s_Instance != null)
            {
                s_Instance.m_Cover.SetActive(false);
            }
            Callback[] callbacks = s_WaitEndCallbacks.ToArray();
            s_WaitEndCallbacks.Clear();
            for (int i = 0; i < callbacks.Length; ++i)
            {
                callbacks[i]();
            }
        }

        /// <summary>
        /// Runs the callback when the cover is down: at once, or when HideSwitching takes it down.
        /// </summary>
        public static void AttachWaitEnd(Callback callback)
        {
            if (callback == null)
            {
                return;
            }
            if (s_bSwitching)
            {
                s_WaitEndCallbacks.Add(callback);
            }
            else
            {
                callback();
            }
        }
    }
}
