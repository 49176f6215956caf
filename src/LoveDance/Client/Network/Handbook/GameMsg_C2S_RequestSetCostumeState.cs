using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Handbook
{
    /// <summary>
    /// mType is collect, like or dislike; mState true sets it, false takes it back.
    /// </summary>
    public class GameMsg_C2S_RequestSetCostumeState : GameMsgBase
    {
        public uint mHandbookId = 0;
        public byte mType = 0;
        public bool mState = false;

        public GameMsg_C2S_RequestSetCostumeState()
            : base((int)GameMsgType.MSG_C2S_RequestSetCostumeState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(mHandbookId);
            DataOut.PutByte(mType);
            DataOut.PutBool(mState);

            return true;
        }
    }
}
