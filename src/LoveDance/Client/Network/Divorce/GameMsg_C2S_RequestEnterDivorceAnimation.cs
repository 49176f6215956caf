/*
 * Asks to enter the divorce animation. It is a bare message whose only content is its type.
 */
namespace LoveDance.Client.Network.Divorce
{
    public class GameMsg_C2S_RequestEnterDivorceAnimation : GameMsgBase
    {
        public GameMsg_C2S_RequestEnterDivorceAnimation()
            : base((int)GameMsgType.MSG_C2S_RequestEnterDivorceAnimation)
        {
        }
    }
}
