namespace LoveDance.Client.Network
{
    /// <summary>
    /// Sent when the studio photo is taken, so the others see the flash; the type alone says it.
    /// </summary>
    public class GameMsg_C2S_PressPhotoButtonAction : GameMsgBase
    {
        public GameMsg_C2S_PressPhotoButtonAction()
            : base((int)GameMsgType.MSG_C2S_PressPhotoButtonAction)
        {
        }
    }
}
