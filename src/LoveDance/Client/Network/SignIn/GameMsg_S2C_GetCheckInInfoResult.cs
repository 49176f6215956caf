/*
 * Decodes the sign-in board reply: a ushort-counted list of days, each a SigninParam decoded in
 * turn from the same buffer, followed by the day count, signed count, server time and a
 * length-prefixed help text. CreateMsg supplies an empty instance. doDecode clears the list first,
 * so decoding into a reused instance replaces the days rather than appending to them.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.SignIn
{
    /// <summary>
    /// The sign-in board: each day's reward and state, the day count, how many are signed, the
    /// server time (seconds since 1970) and the help text.
    /// </summary>
    public class GameMsg_S2C_GetCheckInInfoResult : GameMsgBase
    {
        public List<SigninParam> m_SigninParamList = new List<SigninParam>();
        public uint m_nDays = 0;
        public uint m_nAlreadySigned = 0;
        public uint m_nCurTime = 0;
        public string m_strHelpText = string.Empty;

        public GameMsg_S2C_GetCheckInInfoResult()
            : base((int)GameMsgType.MSG_S2C_GetCheckInInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_SigninParamList.Clear();
            // A count of 0 leaves the list empty, and the trailing fields are then read straight
            // after the count.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                SigninParam param = new SigninParam();
                param.doDecode(DataIn);
                m_SigninParamList.Add(param);
            }
            m_nDays = DataIn.GetUInt();
            m_nAlreadySigned = DataIn.GetUInt();
            m_nCurTime = DataIn.GetUInt();
            m_strHelpText = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCheckInInfoResult();
        }
    }
}
