/*
 * Movable scenes, WeddingOut 0 to Home 5.
 */
namespace LoveDance.Client.Common
{
    public enum SceneMove
    {
        /// <summary>
        /// 0-1 is -1, so None sits outside that range.
        /// </summary>
        None = 0-1,
        WeddingOut, //婚礼教堂室外
        Amusement,  // 游乐园
        WaitingRoom,    // 等待室
        CeremonyOut,// 团体婚礼室外
        WeddingRoom,
        Home,
    }
}
