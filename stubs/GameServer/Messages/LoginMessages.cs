// Stand-in of the game server: its side of the login, account and role messages. Requests are decoded
// as the client's doEncode writes them, replies encoded as the client's doDecode reads them. They are
// declared in the namespace GameServer so that, in the server's code, they win over the client's classes
// of the same names.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public class GameMsg_C2S_Login : GameMsgBase
    {
        public byte m_PackageType;
        public byte m_nVID;
        public int m_nPID;
        public string m_nPUID;
        public string m_strAccountName;
        public string m_arPwd;
        public string m_strToken;
        public string m_phoneNumber;

        public GameMsg_C2S_Login()
            : base((int)GameMsgType.MSG_C2S_Login)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PackageType = DataIn.GetByte();
            m_nVID = DataIn.GetByte();
            m_nPID = DataIn.GetInt();
            m_nPUID = DataIn.GetPerfixString();
            m_strAccountName = DataIn.GetPerfixString();
            m_arPwd = DataIn.GetPerfixString();
            m_strToken = DataIn.GetPerfixString();
            m_phoneNumber = DataIn.GetPerfixString();
            return true;
        }
    }

    public class GameMsg_C2S_CreateAccount : GameMsgBase
    {
        public byte m_PackageType;
        public byte m_nVID;
        public string m_strAccount;
        public string m_arPwd;

        public GameMsg_C2S_CreateAccount()
            : base((int)GameMsgType.MSG_C2S_CreateAccount)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PackageType = DataIn.GetByte();
            m_nVID = DataIn.GetByte();
            m_strAccount = DataIn.GetPerfixString();
            m_arPwd = DataIn.GetPerfixString();
            return true;
        }
    }

    public class GameMsg_C2S_PlayerLogout : GameMsgBase
    {
        public GameMsg_C2S_PlayerLogout()
            : base((int)GameMsgType.MSG_C2S_PlayerLogout)
        {
        }
    }

    public class GameMsg_C2S_CreateRole : GameMsgBase
    {
        public string m_strRoleName;
        public byte m_nSex;

        public GameMsg_C2S_CreateRole()
            : base((int)GameMsgType.MSG_C2S_CreateRole)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strRoleName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            return true;
        }
    }

    public class GameMsg_S2C_CreateAccountRes : GameMsgBase
    {
        public byte m_nRes;
        public string m_strError = string.Empty;

        public GameMsg_S2C_CreateAccountRes()
            : base((int)GameMsgType.MSG_ACCOUNT_CreateAccountResult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRes);
            DataOut.PutPerfixString(m_strError);
            return true;
        }
    }

    public class GameMsg_LoginResult : GameMsgBase
    {
        public byte nResult;
        public string m_strError = string.Empty;

        public GameMsg_LoginResult()
            : base((int)GameMsgType.MSG_ACCOUNT_LoginResult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(nResult);
            DataOut.PutPerfixString(m_strError);
            return true;
        }
    }

    public class GameMsg_S2C_RequireCreateRole : GameMsgBase
    {
        public string m_LoadingAD = string.Empty;

        public GameMsg_S2C_RequireCreateRole()
            : base((int)GameMsgType.MSG_S2C_RequireCreateRole)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_LoadingAD);
            return true;
        }
    }

    public class GameMsg_S2C_CreateRoleFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_CreateRoleFail()
            : base((int)GameMsgType.MSG_S2C_CreateRoleFail)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strError);
            return true;
        }
    }

    /// <summary>
    /// The role's data as named buffers, in the layout each client module reads from its buffer.
    /// </summary>
    public class GameMsg_S2C_CreateRoleSuc : GameMsgBase
    {
        public string m_strPayment = string.Empty;
        public readonly Dictionary<string, byte[]> m_Buffers = new Dictionary<string, byte[]>();

        public GameMsg_S2C_CreateRoleSuc()
            : base((int)GameMsgType.MSG_S2C_CreateRoleSuc)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strPayment);
            DataOut.PutUShort((ushort)m_Buffers.Count);
            foreach (KeyValuePair<string, byte[]> pair in m_Buffers)
            {
                DataOut.PutPerfixString(pair.Key);
                DataOut.PutUShort((ushort)pair.Value.Length);
                DataOut.PutBytes(pair.Value);
            }
            return true;
        }
    }
}
