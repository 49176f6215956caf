using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Handbook
{
    /// <summary>
    /// mType is like or dislike; mState true sets it, false takes it back.
    /// </summary>
    public class GameMsg_C2S_RequestSetClothEffectState : GameMsgBase
    {
        public uint mClothEffectSuitId = 0;
        public byte mType = 0;
        public bool mState = false;

        public GameMsg_C2S_RequestSetClothEffectState()
            : base((int)GameMsgType.MSG_C2S_RequestSetClothEffectState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(mClothEffectSuitId);
            DataOut.PutByte(mType);
            DataOut.PutBool(mState);

            return true;
        }
    }
}
