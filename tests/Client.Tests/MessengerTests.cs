/*
 * Exercises the static Messenger event bus through its generic and plain forms. A REQUIRE_LISTENER
 * broadcast to a name nobody listens on throws BroadcastException. A listener receives broadcasts
 * until it is removed. One event name accepts only one argument signature. Listener state is
 * static and shared by every test, so each test uses its own event name.
 */
using LoveDance.Client.Common.Messengers;
using Xunit;

public class MessengerTests
{
    [Fact]
    public void RequiredBroadcastWithoutListenerIsAnError()
    {
        Assert.Throws<BroadcastException>(() => Messenger<string, string>.Broadcast("TEST_NO_LISTENER", "a", "b", MessengerMode.REQUIRE_LISTENER));
        Assert.Throws<BroadcastException>(() => Messenger.Broadcast("TEST_NO_LISTENER", MessengerMode.REQUIRE_LISTENER));

        // without the requirement nothing happens
        Messenger<string, string>.Broadcast("TEST_NO_LISTENER", "a", "b", MessengerMode.DONT_REQUIRE_LISTENER);
        Messenger.Broadcast("TEST_NO_LISTENER");
    }

    [Fact]
    public void ListenersGetTheBroadcastUntilRemoved()
    {
        int calls = 0;
        uint received = 0;
        LoveDance.Client.Common.Callback<uint> handler = delegate (uint value) { ++calls; received = value; };

        Messenger<uint>.AddListener("TEST_QUEST", handler);
        Messenger<uint>.Broadcast("TEST_QUEST", 16u, MessengerMode.REQUIRE_LISTENER);
        Assert.Equal(1, calls);
        Assert.Equal(16u, received);

        Messenger<uint>.RemoveListener("TEST_QUEST", handler);
        // This call omits the mode and must not throw with no listener left, yet calls stays at 1,
        // which proves the handler was detached.
        Messenger<uint>.Broadcast("TEST_QUEST", 17u);
        Assert.Equal(1, calls);
        Assert.Throws<BroadcastException>(() => Messenger<uint>.Broadcast("TEST_QUEST", 18u, MessengerMode.REQUIRE_LISTENER));
    }

    [Fact]
    public void OneEventNameHasOneSignature()
    {
        LoveDance.Client.Common.Callback<bool> handler = delegate (bool b) { };
        Messenger<bool>.AddListener("TEST_SIGNATURE", handler);
        try
        {
            Assert.Throws<ListenerException>(() => Messenger<int>.AddListener("TEST_SIGNATURE", delegate (int i) { }));
            Assert.Throws<BroadcastException>(() => Messenger<int>.Broadcast("TEST_SIGNATURE", 1));
        }
        finally
        {
            // Removing the handler in finally frees TEST_SIGNATURE from its bool binding even when
            // an assertion above fails.
            Messenger<bool>.RemoveListener("TEST_SIGNATURE", handler);
        }
    }
}
