/*
 * Listener modes: DONT_REQUIRE_LISTENER 0, REQUIRE_LISTENER 1.
 */
namespace LoveDance.Client.Common.Messengers
{
    public enum MessengerMode
    {
        DONT_REQUIRE_LISTENER, REQUIRE_LISTENER
    }
}
