namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// The parameter of an amusement park action (GameMsg_C2S_DoAmusementAction,
    /// GameMsg_S2C_DoAmusementActionSuc). ActionType is the action's number on the wire
    /// (Amusement_ActionType); doEncode writes what the client sends, doDecode reads what the server
    /// sends back, which for most actions names the role that did it. The numbers: 1 use a device,
    /// 2 leave it, 3 invite onto it, 4 answer an invitation, 6 pose, 7 end the pose, 8 time egg gift
    /// list, 9 commit the time egg, 10 make it, 11 open it.
    /// </summary>
    public abstract class AmusementActionParam
    {
        public abstract byte ActionType
        {
            get;
        }

        public virtual void doEncode(NetWriteBuffer DataOut)
        {
        }

        public virtual void doDecode(NetReadBuffer DataIn)
        {
        }

        /// <summary>
        /// The parameter the server sends with an action type; null for a type it has none for.
        /// </summary>
        public static AmusementActionParam CreateServerParam(byte actionType)
        {
            switch (actionType)
            {
                case 1:
                    return new AmusementActionParam_UseItem();
                case 2:
                    return new AmusementActionParam_StopUseItem();
                case 3:
                    return new AmusementActionParam_GetRequest();
                case 4:
                    return new AmusementActionParam_Response();
                case 6:
                    return new AmusementActionParam_Pose();
                case 7:
                    return new AmusementActionParam_StopPose();
                case 8:
                    return new AmusementActionParam_GetTimeEggGiftList();
                case 9:
                    return new AmusementActionParam_CommitTimeEggInfo();
                case 10:
                    return new AmusementActionParam_CreateEgg();
                case 11:
                    return new AmusementActionParam_OpenTimeEgg();
                default:
                    return null;
            }
        }
    }
}
