// Stand-in of the game server: the divorce's requests, decoded as the client's doEncode writes them, and
// its replies, written as the client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// A divorce request, each read by its type: the partner named (asking, a wish list, a gift and its
    /// goods: item id and option index), the words written; the others carry nothing.
    /// </summary>
    public class GameMsg_C2S_Divorce : GameMsgBase
    {
        public uint m_RoleID;
        public string m_Text = string.Empty;
        public List<KeyValuePair<uint, byte>> m_Goods = new List<KeyValuePair<uint, byte>>();

        public GameMsg_C2S_Divorce(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            switch ((GameMsgType)m_nMsgType)
            {
                case GameMsgType.MSG_C2S_RequestDivorce:
                case GameMsgType.MSG_C2S_RequestCoupleWish:
                    m_RoleID = DataIn.GetUInt();
                    break;
                case GameMsgType.MSG_C2S_DivorceChat:
                    m_Text = DataIn.GetPerfixString();
                    break;
                case GameMsgType.MSG_C2S_DivorceSendGift:
                    m_RoleID = DataIn.GetUInt();
                    ushort count = DataIn.GetUShort();
                    for (int i = 0; i < count; ++i)
                    {
                        uint item = DataIn.GetUInt();
                        byte index = DataIn.GetByte();
                        DataIn.GetByte();
                        m_Goods.Add(new KeyValuePair<uint, byte>(item, index));
                    }
                    break;
            }
            return true;
        }
    }

    public static class DivorceMessages
    {
        /// <summary>
        /// The refusal of a request (error 1: no such divorce step now); a wish list asked without a
        /// couple is empty.
        /// </summary>
        public static Reply Fail(GameMsgType request)
        {
            GameMsgType reply;
            switch (request)
            {
                case GameMsgType.MSG_C2S_RequestDivorce: reply = GameMsgType.MSG_S2C_RequestDivorceFail; break;
                case GameMsgType.MSG_C2S_AgreeDivorce: reply = GameMsgType.MSG_S2C_AgreeDivorceFail; break;
                case GameMsgType.MSG_C2S_DivorceChat: reply = GameMsgType.MSG_S2C_DivorceChatFail; break;
                case GameMsgType.MSG_C2S_RequestCancelDivorce: reply = GameMsgType.MSG_S2C_RequestCancelDivorceFail; break;
                case GameMsgType.MSG_C2S_RequestCompulsoryDivorce: reply = GameMsgType.MSG_S2C_RequestCompulsoryDivorceFail; break;
                case GameMsgType.MSG_C2S_RequestEnterDivorceAnimation: reply = GameMsgType.MSG_S2C_EnterDivorceAnimationFail; break;
                case GameMsgType.MSG_C2S_DivorceSendGift: reply = GameMsgType.MSG_S2C_DivorceSendGiftFail; break;
                default:
                    Reply empty = new Reply(GameMsgType.MSG_S2C_RequestCoupleWishRes);
                    empty.Body.PutUShort(0);
                    return empty;
            }
            Reply fail = new Reply(reply);
            fail.Body.PutByte(1);
            return fail;
        }

        public static Reply Action(Couple pair, DivorceAction action)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_ReciveDivorceAction);
            reply.Body.PutByte((byte)pair.DivorceState);
            reply.Body.PutBool(pair.MaleSign);
            reply.Body.PutBool(pair.FemaleSign);
            action.Encode(reply.Body);
            return reply;
        }

        /// <summary>
        /// The divorce's story as DivorceRoomInfo reads it: the man and the woman in their clothes, no
        /// third role, the steps.
        /// </summary>
        public static Reply Animation(Couple pair, byte[] maleItems, byte[] femaleItems)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_EnterDivorceAnimationSuc);
            Role bride = pair.Bride();
            PutPlayer(reply.Body, pair.Other(bride), maleItems);
            PutPlayer(reply.Body, bride, femaleItems);
            reply.Body.PutBool(false);
            reply.Body.PutByte(0);
            PutActions(reply.Body, pair.DivorceActions);
            return reply;
        }

        private static void PutPlayer(NetWriteBuffer DataOut, Role role, byte[] items)
        {
            DataOut.PutUInt(role.RoleID);
            DataOut.PutPerfixString(role.Name);
            DataOut.PutByte(role.Sex);
            DataOut.PutByte(0);
            DataOut.PutByte(0);
            DataOut.PutUShort((ushort)items.Length);
            DataOut.PutBytes(items);
            DataOut.PutUShort(2);
            DataOut.PutUShort(0);
            DataOut.PutBool(false);
        }

        private static void PutActions(NetWriteBuffer DataOut, List<DivorceAction> actions)
        {
            DataOut.PutUShort((ushort)actions.Count);
            foreach (DivorceAction action in actions)
            {
                action.Encode(DataOut);
            }
        }

        /// <summary>
        /// The role's "Divorce" packet as DivorceData.SerializeDivorceData reads it: the divorce of its
        /// couple (its rule from the tips, no items needed, the gifts of res/Data/DivorceGift.txt for
        /// each side, no music) and its steps.
        /// </summary>
        public static byte[] Packet(Role role)
        {
            NetWriteBuffer data = new NetWriteBuffer();
            Couple pair = role.Couple;
            data.PutByte(pair != null ? (byte)pair.DivorceState : (byte)0);
            data.PutPerfixString(Tables.Tip("Divorce_Rule"));
            data.PutUInt(0);
            data.PutUInt(0);
            data.PutInt(0);
            data.PutUInt(pair != null ? pair.DivorceeID : 0);
            data.PutUInt(pair != null ? pair.SmallRoleID : 0);
            data.PutUInt(pair != null ? pair.Partner(role.RoleID) : 0);
            data.PutPerfixString(pair != null ? pair.Other(role).Name : string.Empty);
            data.PutBool(pair != null && pair.MaleSign);
            data.PutBool(pair != null && pair.FemaleSign);
            foreach (string sex in new string[] { "1", "2" })
            {
                List<uint> gifts = new List<uint>();
                foreach (string[] row in Tables.Rows("DivorceGift.txt"))
                {
                    if (row[0] == sex)
                    {
                        gifts.Add(uint.Parse(row[1]));
                    }
                }
                data.PutUShort((ushort)gifts.Count);
                foreach (uint gift in gifts)
                {
                    data.PutUInt(gift);
                }
            }
            data.PutUShort(0);
            if (pair != null)
            {
                lock (pair)
                {
                    PutActions(data, pair.DivorceActions);
                }
            }
            else
            {
                data.PutUShort(0);
            }
            return data.ToArray();
        }
    }
}
