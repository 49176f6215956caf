/*
 * Opens OK and Yes/No dialog boxes without building them: each overload broadcasts one named
 * messenger event carrying the text, an optional button label and the callbacks. The box itself is
 * built by whatever listener is registered under that event name. Each overload uses its own event
 * name and generic argument list, and a listener must register with exactly the same types to
 * receive it. Show requests go out in REQUIRE_LISTENER mode, while the hide request uses
 * DONT_REQUIRE_LISTENER, so hiding is allowed even when no box listener is registered.
 */
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Common;
using UnityEngine;

namespace LoveDance.Client.Logic.Tips
{
    public class TipsBoxMgr
    {
        // OK 对话框
        public static void ShowOKTipsBox(string strTips, CallBKNoData okCallback = null)
        {
            // okCallback may be null from the default parameter, so the receiving listener has to
            // cope with an OK box that has no callback.
            Messenger<string, CallBKNoData>.Broadcast("TIPBOX_SHOW_OK_PARAM2", strTips, okCallback, MessengerMode.REQUIRE_LISTENER);
        }
        public static void ShowOKTipsBox(string strTips, string strOK, CallBKNoData okCallback)
        {
            Messenger<string, string, CallBKNoData>.Broadcast("TIPBOX_SHOW_OK_PARAM2_2", strTips, strOK, okCallback, MessengerMode.REQUIRE_LISTENER);
        }
        public static void ShowOKTipsBox(string strTips, CallBKWithData okCallback, object okData)
        {
            Messenger<string, CallBKWithData, object>.Broadcast("TIPBOX_SHOW_OK_PARAM3", strTips, okCallback, okData, MessengerMode.REQUIRE_LISTENER);
        }
        public static void ShowOKTipsBox(string strTips, string strOK, CallBKWithData okCallback, object okData)
        {
            Messenger<string, string, CallBKWithData, object>.Broadcast("TIPBOX_SHOW_OK_PARAM4", strTips, strOK, okCallback, okData, MessengerMode.REQUIRE_LISTENER);
        }

        // YES or NO 对话框
        public static void ShowYesNoTipsBox(string strTips, CallBKNoData yesCallback, CallBKNoData noCallback = null)
        {
            Messenger<string, CallBKNoData, CallBKNoData>.Broadcast("TIPBOX_SHOW_YRSNO_PARAM3", strTips, yesCallback, noCallback, MessengerMode.REQUIRE_LISTENER);
        }
        public static void ShowYesNoTipsBox(string strTips, string strYes, CallBKNoData yesCallback, CallBKNoData noCallback = null)
        {
            Messenger<string, string, CallBKNoData, CallBKNoData>.Broadcast("TIPBOX_SHOW_YRSNO_PARAM4", strTips, strYes, yesCallback, noCallback, MessengerMode.REQUIRE_LISTENER);
        }
        public static void ShowYesNoTipsBox(string strTips, CallBKWithData yesCallback, object yesData, CallBKWithData noCallback, object noData)
        {
            Messenger<string, CallBKWithData, object, CallBKWithData, object>.Broadcast("TIPBOX_SHOW_YRSNO_PARAM5", strTips, yesCallback, yesData, noCallback, noData, MessengerMode.REQUIRE_LISTENER);
        }
        public static void ShowYesNoTipsBox(string strTips, CallBKWithData yesCallback, object yesData)
        {
            // Passes null for both the no callback and its data, so this overload reuses the
            // five-argument PARAM5 event instead of having its own.
            ShowYesNoTipsBox(strTips, yesCallback, yesData, null, null);
        }
        public static void ShowYesNoTipsBox(string strTips, string strYes, CallBKWithData yesCallback, object yesData, CallBKWithData noCallback = null, object noData = null)
        {
            Messenger<string, string, CallBKWithData, object, CallBKWithData, object>.Broadcast("TIPBOX_SHOW_YRSNO_PARAM6", strTips, strYes, yesCallback, yesData, noCallback, noData, MessengerMode.REQUIRE_LISTENER);
        }

        // 隐藏所有的对话框
        public static void HideAllTipsBox()
        {
            // Uses the non-generic Messenger, so any hide listener must be registered with no
            // arguments.
            Messenger.Broadcast("TIPBOX_Hide", MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }
}
