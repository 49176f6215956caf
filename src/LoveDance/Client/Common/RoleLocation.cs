/*
 * Role locations 0 to 4; None is -1.
 */
namespace LoveDance.Client.Common
{
	public enum RoleLocation
	{
        None = -1,
		World = 0,
		Lobby = 1,
		Room = 2,
        LiveLobby = 3,
        LiveRoom = 4,
        /// <summary>
        /// max is 5, the count of real locations.
        /// </summary>
        max = 5
	}
}
