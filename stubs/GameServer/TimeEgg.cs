// Stand-in of the game server: time eggs.
namespace GameServer
{
    public partial class Session
    {
        private void OnTimeEggAction(Role role, AmusementRoom room, AmusementAction action)
        {
        }
    }
}
