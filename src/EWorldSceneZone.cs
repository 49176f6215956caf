/// <summary>
/// The zones of the world scene; the world scene's FSM keeps the zone the camera is in as the int
/// "my_place", with these values.
/// </summary>
public enum EWorldSceneZone
{
    Zone_Main = 0,
    Zone_Square = 1,
    Zone_Activity = 2,
}
