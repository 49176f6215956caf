// Stand-in of the game server: divorce. One of a married couple asks for it (signing its side); the other
// agrees (signing too) and they are divorced, or the asker calls it off, or forces it (a compulsory
// divorce, at once). Meanwhile both may write words, give the other gifts from the mall and see the story
// of it played; each step is an action both are told of.
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Divorce;

namespace GameServer
{
    /// <summary>
    /// One step of a divorce as DivorceActionInfo reads it.
    /// </summary>
    public class DivorceAction
    {
        public MediaInvitationOpType Type;
        public Role Sender;
        public Role Receiver;
        public uint Time = Couple.Now();
        public string Words = string.Empty;
        public uint ItemID;

        public void Encode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)Type);
            DataOut.PutUInt(Sender.RoleID);
            DataOut.PutPerfixString(Sender.Name);
            DataOut.PutUInt(Receiver.RoleID);
            DataOut.PutPerfixString(Receiver.Name);
            DataOut.PutUInt(Time);
            DataOut.PutPerfixString(Words);
            DataOut.PutUInt(ItemID);
        }
    }

    public partial class Couple
    {
        public DivorceState DivorceState;
        public uint DivorceeID;
        public bool MaleSign;
        public bool FemaleSign;
        public readonly List<DivorceAction> DivorceActions = new List<DivorceAction>();

        /// <summary>
        /// The woman of the couple, or its small role where both are of one sex.
        /// </summary>
        public Role Bride()
        {
            if (SmallRoleID != 0)
            {
                return SmallRoleID == First.RoleID ? First : Second;
            }
            return First.Sex == (byte)LoveDance.Client.Common.Sex_Type.Female ? First : Second;
        }

        /// <summary>
        /// Signs the role's side of the divorce.
        /// </summary>
        public void Sign(Role role)
        {
            if (role == Bride())
            {
                FemaleSign = true;
            }
            else
            {
                MaleSign = true;
            }
        }
    }

    public partial class World
    {
        public List<uint> WishesOf(Role role)
        {
            lock (m_Lock)
            {
                return new List<uint>(role.Wishes);
            }
        }
    }

    public partial class Session
    {
        private static void AddDivorceRequests()
        {
            foreach (GameMsgType type in new GameMsgType[] { GameMsgType.MSG_C2S_RequestDivorce, GameMsgType.MSG_C2S_AgreeDivorce,
                GameMsgType.MSG_C2S_DivorceChat, GameMsgType.MSG_C2S_RequestCancelDivorce, GameMsgType.MSG_C2S_RequestCompulsoryDivorce,
                GameMsgType.MSG_C2S_RequestEnterDivorceAnimation, GameMsgType.MSG_C2S_RequestCoupleWish, GameMsgType.MSG_C2S_DivorceSendGift })
            {
                GameMsgType msgType = type;
                Add(msgType, () => new GameMsg_C2S_Divorce(msgType), (s, m) => s.OnDivorce((GameMsg_C2S_Divorce)m));
            }
        }

        private void OnDivorce(GameMsg_C2S_Divorce request)
        {
            Role role = Role;
            Couple pair = role != null ? role.Couple : null;
            if (pair == null)
            {
                Send(DivorceMessages.Fail((GameMsgType)request.m_nMsgType));
                return;
            }
            // the couple's divorce changes under its lock (both of it may ask at once)
            lock (pair)
            {
                OnDivorce(role, pair, pair.Other(role), request);
            }
        }

        private void OnDivorce(Role role, Couple pair, Role partner, GameMsg_C2S_Divorce request)
        {
            GameMsgType type = (GameMsgType)request.m_nMsgType;
            bool asking = pair.DivorceState == DivorceState.DS_Normal;
            bool asker = asking && pair.DivorceeID == role.RoleID;
            DivorceAction action = new DivorceAction() { Sender = role, Receiver = partner };
            switch (type)
            {
                case GameMsgType.MSG_C2S_RequestDivorce:
                    if (!pair.Married || request.m_RoleID != partner.RoleID || pair.DivorceState != DivorceState.DS_No)
                    {
                        Send(DivorceMessages.Fail(type));
                        return;
                    }
                    pair.DivorceState = DivorceState.DS_Normal;
                    pair.DivorceeID = role.RoleID;
                    pair.MaleSign = false;
                    pair.FemaleSign = false;
                    pair.Sign(role);
                    action.Type = MediaInvitationOpType.MIOT_Divorce;
                    Reply asked = new Reply(GameMsgType.MSG_S2C_RequestDivorceSuc);
                    asked.Body.PutUInt(pair.SmallRoleID);
                    Send(asked);
                    break;
                case GameMsgType.MSG_C2S_AgreeDivorce:
                    if (!asking || asker)
                    {
                        Send(DivorceMessages.Fail(type));
                        return;
                    }
                    pair.Sign(role);
                    pair.DivorceState = DivorceState.DS_No;
                    action.Type = MediaInvitationOpType.MIOT_Agree;
                    Send(new Reply(GameMsgType.MSG_S2C_AgreeDivorceSuc));
                    break;
                case GameMsgType.MSG_C2S_DivorceChat:
                    if (pair.DivorceState == DivorceState.DS_No || request.m_Text.Length == 0)
                    {
                        Send(DivorceMessages.Fail(type));
                        return;
                    }
                    action.Type = asking ? MediaInvitationOpType.MIOT_DivorceWish : MediaInvitationOpType.MIOT_CompulsoryDivorceWish;
                    action.Words = request.m_Text;
                    Send(new Reply(GameMsgType.MSG_S2C_DivorceChatSuc));
                    break;
                case GameMsgType.MSG_C2S_RequestCancelDivorce:
                case GameMsgType.MSG_C2S_RequestCompulsoryDivorce:
                    if (!asker)
                    {
                        Send(DivorceMessages.Fail(type));
                        return;
                    }
                    bool cancel = type == GameMsgType.MSG_C2S_RequestCancelDivorce;
                    pair.DivorceState = cancel ? DivorceState.DS_No : DivorceState.DS_Compalsory;
                    action.Type = cancel ? MediaInvitationOpType.MIOT_Cancel : MediaInvitationOpType.MIOT_CompalsoryDivorce;
                    Send(new Reply(cancel ? GameMsgType.MSG_S2C_RequestCancelDivorceSuc : GameMsgType.MSG_S2C_RequestCompulsoryDivorceSuc));
                    break;
                case GameMsgType.MSG_C2S_RequestEnterDivorceAnimation:
                    if (pair.DivorceState == DivorceState.DS_No)
                    {
                        Send(DivorceMessages.Fail(type));
                        return;
                    }
                    Send(DivorceMessages.Animation(pair, Items(pair.Bride() == pair.First ? pair.Second : pair.First), Items(pair.Bride())));
                    return;
                case GameMsgType.MSG_C2S_RequestCoupleWish:
                    Reply wishes = new Reply(GameMsgType.MSG_S2C_RequestCoupleWishRes);
                    List<uint> wished = m_World.WishesOf(partner);
                    wishes.Body.PutUShort((ushort)wished.Count);
                    foreach (uint item in wished)
                    {
                        wishes.Body.PutUInt(item);
                    }
                    Send(wishes);
                    return;
                case GameMsgType.MSG_C2S_DivorceSendGift:
                    if (pair.DivorceState == DivorceState.DS_No || request.m_RoleID != partner.RoleID || request.m_Goods.Count == 0)
                    {
                        Send(DivorceMessages.Fail(type));
                        return;
                    }
                    List<RoleItem> changed = new List<RoleItem>();
                    uint money = role.Money, pt = role.Pt, ptBind = role.PtBind;
                    string error = m_World.Buy(role, partner, request.m_Goods, changed);
                    if (error != null)
                    {
                        Reply fail = new Reply(GameMsgType.MSG_S2C_DivorceSendGiftFail);
                        fail.Body.PutByte((byte)(error == World.NotEnoughMoney ? 2 : 1));
                        Send(fail);
                        return;
                    }
                    SendMoneyChanges(role, money, pt, ptBind);
                    Session receiver = m_World.FindSession(partner.RoleID);
                    if (receiver != null)
                    {
                        receiver.SendItems(changed);
                    }
                    action.Type = MediaInvitationOpType.MIOT_SendGift;
                    action.ItemID = request.m_Goods[0].Key;
                    Send(new Reply(GameMsgType.MSG_S2C_DivorceSendGiftSuc));
                    break;
            }
            pair.DivorceActions.Add(action);
            Log.Write(role.Name + ": divorce " + action.Type + " (" + pair.DivorceState + ")");
            Reply told = DivorceMessages.Action(pair, action);
            if (type == GameMsgType.MSG_C2S_RequestCompulsoryDivorce)
            {
                // the asker's own answer clears its couple; the partner's clears with this action
                m_World.EndCouple(pair);
                Session other = m_World.FindSession(partner.RoleID);
                if (other != null)
                {
                    other.Send(told);
                }
                return;
            }
            SendBoth(pair, told);
            if (type == GameMsgType.MSG_C2S_AgreeDivorce)
            {
                m_World.EndCouple(pair);
                SendBoth(pair, new Reply(GameMsgType.MSG_S2C_NotifyBeSeparated));
            }
        }
    }
}
