// Stand-in of the game server: cloth effects. A seal of res/Data/ClothEffectSeal.txt puts the effect it gives a
// cloth's slot on a cloth of the role (the seal is used up); an effect of res/Data/ClothEffect.txt that has a next
// level rises to it for its cost, money and items (its discount once the role's handbook progress on its suit is
// whole). The handbook's suits of effects are liked and disliked by each role once.
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>
        /// The cloth effect suits the role likes (suit id &lt;&lt; 8 | 1) or dislikes (| 2).
        /// </summary>
        public readonly HashSet<ulong> SuitStates = new HashSet<ulong>();
    }

    public partial class World
    {
        /// <summary>
        /// Cloth effect suit to its like and dislike counts (index 1 and 2).
        /// </summary>
        private readonly Dictionary<uint, int[]> m_SuitCounts = new Dictionary<uint, int[]>();

        /// <summary>
        /// The errors of the cloth effect replies (ItemError_n): no such cloth, no seal of the role gives that
        /// effect, too few of the items it takes, no next level, too little money.
        /// </summary>
        public const ushort ClothEffectNoCloth = 1;
        public const ushort ClothEffectWrongSeal = 2;
        public const ushort ClothEffectNoItems = 3;
        public const ushort ClothEffectTopLevel = 4;
        public const ushort ClothEffectNoMoney = 55;

        /// <summary>
        /// Effect id to its row of ClothEffect.txt.
        /// </summary>
        private static readonly Dictionary<uint, string[]> s_ClothEffects = ClothEffectRows();

        /// <summary>
        /// Seal item to the effect it gives each cloth slot (ItemCloth_Type).
        /// </summary>
        private static readonly Dictionary<uint, Dictionary<byte, uint>> s_Seals = SealRows();

        private static Dictionary<uint, string[]> ClothEffectRows()
        {
            Dictionary<uint, string[]> rows = new Dictionary<uint, string[]>();
            foreach (string[] row in Tables.Rows("ClothEffect.txt"))
            {
                rows[uint.Parse(row[0])] = row;
            }
            return rows;
        }

        private static Dictionary<uint, Dictionary<byte, uint>> SealRows()
        {
            Dictionary<uint, Dictionary<byte, uint>> seals = new Dictionary<uint, Dictionary<byte, uint>>();
            foreach (string[] row in Tables.Rows("ClothEffectSeal.txt"))
            {
                Dictionary<byte, uint> effects = new Dictionary<byte, uint>();
                foreach (string pair in row[4].Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] kv = pair.Split(':');
                    effects[byte.Parse(kv[0])] = uint.Parse(kv[1]);
                }
                seals[uint.Parse(row[0])] = effects;
            }
            return seals;
        }

        /// <summary>
        /// The cloth in that slot of the role (under m_Lock), null where there is none.
        /// </summary>
        private static RoleItem FindClothLocked(Role role, ushort column, ushort index, out ItemKind kind)
        {
            RoleItem cloth = role.Items.Find(item => item.Column == column && item.Index == index && item.Count > 0);
            kind = cloth != null ? FindItemKind(cloth.Type) : null;
            return kind != null && kind.IsEquip && kind.EquipType == (byte)ItemEquip_Type.ItemEquipType_Cloth ? cloth : null;
        }

        /// <summary>
        /// Puts the effect on the cloth in that slot, using up a seal of the role that gives it to the cloth's
        /// slot. Null on success, with the slots changed; else the error.
        /// </summary>
        public ushort? ReplaceClothEffect(Role role, ushort column, ushort index, uint effectId, List<RoleItem> changed)
        {
            lock (m_Lock)
            {
                ItemKind kind;
                RoleItem cloth = FindClothLocked(role, column, index, out kind);
                if (cloth == null)
                {
                    return ClothEffectNoCloth;
                }
                Dictionary<byte, uint> effects;
                uint gives;
                RoleItem seal = role.Items.Find(item => item.Count > 0 && s_Seals.TryGetValue(item.Type, out effects)
                    && effects.TryGetValue(kind.SubType, out gives) && gives == effectId);
                if (seal == null || effectId == cloth.EffectId)
                {
                    return ClothEffectWrongSeal;
                }
                cloth.EffectId = effectId;
                changed.Add(cloth);
                changed.Add(TakeLocked(role, seal, 1));
                return null;
            }
        }

        /// <summary>
        /// Raises the effect of the cloth in that slot to its next level, paid with the level's money and items.
        /// Null on success, with the cloth and the item slots changed; else the error.
        /// </summary>
        public ushort? LevelUpClothEffect(Role role, ushort column, ushort index, out RoleItem cloth, List<RoleItem> changed)
        {
            lock (m_Lock)
            {
                ItemKind kind;
                cloth = FindClothLocked(role, column, index, out kind);
                string[] row;
                if (cloth == null)
                {
                    return ClothEffectNoCloth;
                }
                if (!s_ClothEffects.TryGetValue(cloth.EffectId, out row) || uint.Parse(row[5]) == 0)
                {
                    return ClothEffectTopLevel;
                }
                int cost = SuitProgress(role, row[3]) >= 100 ? 9 : 7;
                List<KeyValuePair<RoleItem, ushort>> items = new List<KeyValuePair<RoleItem, ushort>>();
                foreach (string pair in row[cost + 1].Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] kv = pair.Split(':');
                    RoleItem stack = role.Items.Find(item => item.Type == uint.Parse(kv[0]) && item.Count >= ushort.Parse(kv[1]));
                    if (stack == null)
                    {
                        return ClothEffectNoItems;
                    }
                    items.Add(new KeyValuePair<RoleItem, ushort>(stack, ushort.Parse(kv[1])));
                }
                if (!ChangeMoney(role, (Money_Type)int.Parse(row[6]), -int.Parse(row[cost])))
                {
                    return ClothEffectNoMoney;
                }
                foreach (KeyValuePair<RoleItem, ushort> item in items)
                {
                    changed.Add(TakeLocked(role, item.Key, item.Value));
                }
                cloth.EffectId = uint.Parse(row[5]);
                changed.Add(cloth);
                return null;
            }
        }

        /// <summary>
        /// The role's handbook progress on the suit, in hundredths: the share of the suit's cloth types (of
        /// ClothEffect.txt) on which a cloth of the role carries an effect of the suit.
        /// </summary>
        public static ushort SuitProgress(Role role, string suit)
        {
            HashSet<string> types = new HashSet<string>(), carried = new HashSet<string>();
            foreach (string[] row in s_ClothEffects.Values)
            {
                if (row[3] == suit)
                {
                    types.Add(row[2]);
                    if (role.Items.Exists(item => item.EffectId == uint.Parse(row[0])))
                    {
                        carried.Add(row[2]);
                    }
                }
            }
            return (ushort)(carried.Count * 100 / types.Count);
        }

        /// <summary>
        /// The role's progress on each suit of ClothEffect.txt, as PlayerItem.SerializeItem reads it (no colour's).
        /// </summary>
        public static void PutSuitProgress(Role role, NetWriteBuffer w)
        {
            HashSet<string> suits = new HashSet<string>();
            foreach (string[] row in s_ClothEffects.Values)
            {
                suits.Add(row[3]);
            }
            w.PutUShort((ushort)suits.Count);
            foreach (string suit in suits)
            {
                w.PutUInt(uint.Parse(suit));
                w.PutUShort(SuitProgress(role, suit));
                w.PutBytes(new byte[2 * LoveDance.Client.Logic.ClothEffect.ClothEffectSevenColorProgress.ColorCount]);
            }
        }

        /// <summary>
        /// The role likes (1) or dislikes (2) the suit, or takes it back; each role counts once.
        /// </summary>
        public void SetSuitState(Role role, uint suit, byte type, bool state)
        {
            lock (m_Lock)
            {
                ulong key = ((ulong)suit << 8) | type;
                if ((type == 1 || type == 2) && (state ? role.SuitStates.Add(key) : role.SuitStates.Remove(key)))
                {
                    if (!m_SuitCounts.ContainsKey(suit))
                    {
                        m_SuitCounts[suit] = new int[3];
                    }
                    m_SuitCounts[suit][type] += state ? 1 : -1;
                }
            }
        }

        /// <summary>
        /// The suit's like and dislike counts, and whether the role likes and dislikes it, as the client's
        /// GameMsg_S2C_RequestClothEffectPersonalInfo reads them.
        /// </summary>
        public void PutSuitInfo(Role role, uint suit, NetWriteBuffer DataOut)
        {
            lock (m_Lock)
            {
                int[] counts;
                m_SuitCounts.TryGetValue(suit, out counts);
                DataOut.PutUInt((uint)(counts != null ? counts[1] : 0));
                DataOut.PutUInt((uint)(counts != null ? counts[2] : 0));
                DataOut.PutBool(role.SuitStates.Contains((ulong)suit << 8 | 1));
                DataOut.PutBool(role.SuitStates.Contains((ulong)suit << 8 | 2));
            }
        }

        /// <summary>
        /// Takes count from the stack (under m_Lock); the slot as it is then (empty once all are gone).
        /// </summary>
        private static RoleItem TakeLocked(Role role, RoleItem stack, ushort count)
        {
            stack.Count -= count;
            if (stack.Count > 0)
            {
                return stack;
            }
            role.Items.Remove(stack);
            return new RoleItem { Column = stack.Column, Index = stack.Index };
        }
    }

    public partial class Session
    {
        static partial void AddClothEffectRequests()
        {
            Add(GameMsgType.MSG_C2S_ReplaceClothEffect, () => new GameMsg_C2S_ReplaceClothEffect(), (s, m) => s.OnReplaceClothEffect((GameMsg_C2S_ReplaceClothEffect)m));
            Add(GameMsgType.MSG_C2S_LevelUpEffect, () => new GameMsg_C2S_UseItem(GameMsgType.MSG_C2S_LevelUpEffect), (s, m) => s.OnLevelUpEffect((GameMsg_C2S_UseItem)m));
            Add(GameMsgType.MSG_C2S_RequestClothEffectPersonalInfo, () => new GameMsg_C2S_UInt(GameMsgType.MSG_C2S_RequestClothEffectPersonalInfo), (s, m) => s.OnClothEffectPersonalInfo(((GameMsg_C2S_UInt)m).m_nValue));
            Add(GameMsgType.MSG_C2S_RequestSetClothEffectState, () => new GameMsg_C2S_RequestSetCostumeState(GameMsgType.MSG_C2S_RequestSetClothEffectState), (s, m) => s.OnSetClothEffectState((GameMsg_C2S_RequestSetCostumeState)m));
        }

        private void OnClothEffectPersonalInfo(uint suit)
        {
            if (Role == null)
            {
                return;
            }
            Reply reply = new Reply(GameMsgType.MSG_S2C_RequestClothEffectPersonalInfo);
            m_World.PutSuitInfo(Role, suit, reply.Body);
            Send(reply);
        }

        /// <summary>
        /// A like or dislike of a suit kept; the reply, which its handler only takes as done, has no body.
        /// </summary>
        private void OnSetClothEffectState(GameMsg_C2S_RequestSetCostumeState request)
        {
            if (Role == null)
            {
                return;
            }
            m_World.SetSuitState(Role, request.mHandbookId, request.mType, request.mState);
            Send(new GameMsg_S2C_NoBody(GameMsgType.MSG_S2C_RequestSetClothEffectState));
        }

        /// <summary>
        /// A seal's effect put on a cloth: the cloth and the seal's slot refreshed, then the result (whose handler
        /// knows which cloth and seal it chose); a wrong seal or cloth fails.
        /// </summary>
        private void OnReplaceClothEffect(GameMsg_C2S_ReplaceClothEffect request)
        {
            if (Role == null)
            {
                return;
            }
            List<RoleItem> changed = new List<RoleItem>();
            ushort? error = m_World.ReplaceClothEffect(Role, request.m_nColumn, request.m_nIndex, request.m_nEffectId, changed);
            if (error != null)
            {
                Send(new GameMsg_S2C_ErrorCode(GameMsgType.MSG_S2C_ReplaceClothEffectFail, error.Value));
                return;
            }
            Log.Write(m_strPeer + ": " + Role.Name + " put effect " + request.m_nEffectId + " on the cloth at " + request.m_nColumn + "/" + request.m_nIndex);
            SendItems(changed);
            Send(new GameMsg_S2C_NoBody(GameMsgType.MSG_S2C_ReplaceClothEffectResult));
        }

        /// <summary>
        /// A cloth's effect raised a level: the money and the slots refreshed, then the cloth and its new effect.
        /// </summary>
        private void OnLevelUpEffect(GameMsg_C2S_UseItem request)
        {
            if (Role == null)
            {
                return;
            }
            uint money = Role.Money, pt = Role.Pt, ptBind = Role.PtBind;
            RoleItem cloth;
            List<RoleItem> changed = new List<RoleItem>();
            ushort? error = m_World.LevelUpClothEffect(Role, request.m_nColumn, request.m_nIndex, out cloth, changed);
            if (error != null)
            {
                Send(new GameMsg_S2C_ErrorCode(GameMsgType.MSG_S2C_LevelUpEffectFail, error.Value));
                return;
            }
            Log.Write(m_strPeer + ": " + Role.Name + " raised the effect of item " + cloth.Type + " to " + cloth.EffectId);
            SendMoneyChanges(Role, money, pt, ptBind);
            SendItems(changed);
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_LevelUpEffectResult, w =>
            {
                w.PutUInt(cloth.Type);
                w.PutUInt(cloth.EffectId);
            }));
        }
    }
}
