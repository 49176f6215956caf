/*
 * Static helpers that broadcast the loading-screen events through Messenger: SHOW_LOADING carries
 * the show or hide flag, and HIDE_VIOLENTLY carries no payload.
 */
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Common;

namespace LoveDance.Client.Logic.Loading
{
    public class LoadingMgr
    {
        public LoadingMgr()
        {
        }


        public static void ShowLoading(bool bShow)
        {
            Messenger<bool>.Broadcast("SHOW_LOADING", bShow, MessengerMode.REQUIRE_LISTENER);
        }


        public static void HideViolently()
        {
            Messenger.Broadcast("HIDE_VIOLENTLY", MessengerMode.REQUIRE_LISTENER);
        }

    }
}
