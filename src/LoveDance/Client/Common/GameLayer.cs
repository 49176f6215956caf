namespace LoveDance.Client.Common
{
    /// <summary>
    /// The engine layers (0-31) the client puts its objects on; NONE stands for no layer in a filter.
    /// </summary>
    public enum GameLayer
    {
        NONE = -1,
        UI = 5,
        Scene = 8,
        Scene_UI = 9,
        Player = 10,
        Player_UI = 11,
        Player_UI_Secnod = 12,
        Player_Title = 13,
        Pet = 14,
        StudioPlayer = 15,
        StudioPlayer_Title = 16,
        UIGame = 17,
    }
}
