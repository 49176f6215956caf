/*
 * Turns two server messages into SigninData updates. A board reply replaces the whole board,
 * including the server's current time, and a sign-in success marks one day signed. Both handlers
 * are attached in RegistNetMessage after the base class has registered its own.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.SignIn;

namespace LoveDance.Client.Logic.Signin
{
    /// <summary>
    /// Keeps SigninData in step with the server's sign-in board. It is registered before the
    /// sign-in window's processors, so the window reads the data already updated.
    /// </summary>
    public class SigninLogic : BaseLogic
    {
        public SigninLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static SigninLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new SigninLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCheckInInfoResult, OnGetCheckInInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CheckInSuc, OnCheckInSuc);
        }

        private void OnGetCheckInInfo(GameMsgBase msg)
        {
            // The cast is unchecked and relies on this handler being registered only for
            // MSG_S2C_GetCheckInInfoResult.
            GameMsg_S2C_GetCheckInInfoResult info = (GameMsg_S2C_GetCheckInInfoResult)msg;
            // The message's list object itself becomes the board.
            SigninData.SerializeSigninData(info.m_SigninParamList, info.m_nDays, info.m_nAlreadySigned,
                CommonFunc.GetDateTimeByUnsignedInt32From1970(info.m_nCurTime), info.m_strHelpText);
        }

        private void OnCheckInSuc(GameMsgBase msg)
        {
            GameMsg_S2C_CheckInSuc suc = (GameMsg_S2C_CheckInSuc)msg;
            // A day that is not on the board, or is not in NeedSign, leaves the board and
            // AlreadySigned unchanged.
            SigninData.SetSigned(suc.m_nDayId);
        }
    }
}
