// Stand-in of the game server: time eggs. Two roles on one device of a park scene each put a message and
// maybe a gift (goods paid at once) in an egg; the inviter makes it when both are ready. Its time runs
// (EggSeconds); then both on its device again open it together (each gets the other's message and gift,
// the fixed and the extra money), or one opens it alone (without the extra).
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public class TimeEgg
    {
        public const uint EggSeconds = 10;
        public const int FixedMoney = 100;
        public const int ExtraMoney = 50;

        public uint EggID;
        public byte SceneID;
        public int ItemIndex;
        public Role[] Makers = new Role[2];
        public uint OpenTime;
        /// <summary>
        /// What each maker put in for the other: its words and its gift goods.
        /// </summary>
        public readonly Dictionary<uint, string> Words = new Dictionary<uint, string>();
        public readonly Dictionary<uint, List<KeyValuePair<uint, byte>>> Gifts = new Dictionary<uint, List<KeyValuePair<uint, byte>>>();

        public Role Other(Role role)
        {
            return Makers[0] == role ? Makers[1] : Makers[0];
        }

        public uint Remaining()
        {
            uint now = Couple.Now();
            return OpenTime > now ? OpenTime - now : 0;
        }
    }

    public partial class AmusementRoom
    {
        /// <summary>
        /// The messages and gifts committed on a device for an egg not made yet, by role.
        /// </summary>
        public readonly Dictionary<uint, KeyValuePair<string, List<KeyValuePair<uint, byte>>>> EggCommits = new Dictionary<uint, KeyValuePair<string, List<KeyValuePair<uint, byte>>>>();
    }

    public partial class World
    {
        private readonly List<TimeEgg> m_TimeEggs = new List<TimeEgg>();
        private uint m_nNextTimeEgg = 1;

        public List<TimeEgg> TimeEggsOf(Role role)
        {
            lock (m_Lock)
            {
                return m_TimeEggs.FindAll(egg => egg.Makers[0] == role || egg.Makers[1] == role);
            }
        }

        public TimeEgg AddTimeEgg(TimeEgg egg)
        {
            lock (m_Lock)
            {
                egg.EggID = m_nNextTimeEgg++;
                egg.OpenTime = Couple.Now() + TimeEgg.EggSeconds;
                m_TimeEggs.Add(egg);
                return egg;
            }
        }

        /// <summary>
        /// Takes the role's egg of the scene out once its time has run; null where there is none.
        /// </summary>
        public TimeEgg TakeTimeEgg(Role role, byte sceneID)
        {
            lock (m_Lock)
            {
                TimeEgg egg = m_TimeEggs.Find(e => e.SceneID == sceneID && (e.Makers[0] == role || e.Makers[1] == role) && e.Remaining() == 0);
                m_TimeEggs.Remove(egg);
                return egg;
            }
        }

        /// <summary>
        /// Puts the goods' items in the role's bag; the slots changed.
        /// </summary>
        public List<RoleItem> GiveGoods(Role role, List<KeyValuePair<uint, byte>> goods)
        {
            lock (m_Lock)
            {
                List<RoleItem> changed = new List<RoleItem>();
                foreach (KeyValuePair<uint, byte> one in goods)
                {
                    MallGoods.Goods sold = Mall.Find(one.Key);
                    changed.AddRange(AddItemLocked(role, one.Key, sold != null ? System.Math.Max((ushort)1, sold.Nums[one.Value]) : (ushort)1));
                }
                return changed;
            }
        }
    }

    public partial class Session
    {
        private static void AddTimeEggRequests()
        {
            Add(GameMsgType.MSG_C2S_QueryTimeEggReward, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_QueryTimeEggReward), (s, m) => s.Send(TimeEggMessages.Reward()));
        }

        /// <summary>
        /// The time egg actions of a role on a device (under the room's lock): the gifts it may give, its
        /// message and gift committed, the egg made, an egg opened alone.
        /// </summary>
        private void OnTimeEggAction(Role role, AmusementRoom room, AmusementAction action)
        {
            int device;
            room.Devices.TryGetValue(role.RoleID, out device);
            List<uint> mates = room.Mates(role.RoleID);
            Role mate = mates.Count > 0 ? m_World.FindRole(mates[0]) : null;
            switch (action.Type)
            {
                case 8:
                    Send(TimeEggMessages.Gifts(m_World.Mall.All(), mate != null ? m_World.WishesOf(mate) : new List<uint>()));
                    break;
                case 9:
                    if (mate == null || action.Words.Length == 0)
                    {
                        return;
                    }
                    if (action.Goods.Count > 0)
                    {
                        uint money = role.Money, pt = role.Pt, ptBind = role.PtBind;
                        if (m_World.Buy(role, null, action.Goods, new List<RoleItem>()) != null)
                        {
                            Send(AmusementMessages.Error(GameMsgType.MSG_S2C_DoAmusementActionFail, "Goods_AskForCharge"));
                            return;
                        }
                        SendMoneyChanges(role, money, pt, ptBind);
                    }
                    room.EggCommits[role.RoleID] = new KeyValuePair<string, List<KeyValuePair<uint, byte>>>(action.Words, action.Goods);
                    Reply committed = new Reply(GameMsgType.MSG_S2C_DoAmusementActionSuc);
                    committed.Body.PutByte(9);
                    committed.Body.PutUInt(role.RoleID);
                    SendRoom(room, committed);
                    break;
                case 10:
                    if (mate == null || !room.EggCommits.ContainsKey(role.RoleID) || !room.EggCommits.ContainsKey(mate.RoleID))
                    {
                        return;
                    }
                    TimeEgg egg = new TimeEgg() { SceneID = room.SceneID, ItemIndex = device };
                    egg.Makers[0] = role;
                    egg.Makers[1] = mate;
                    foreach (Role maker in egg.Makers)
                    {
                        KeyValuePair<string, List<KeyValuePair<uint, byte>>> commit = room.EggCommits[maker.RoleID];
                        room.EggCommits.Remove(maker.RoleID);
                        egg.Words[maker.RoleID] = commit.Key;
                        egg.Gifts[maker.RoleID] = commit.Value;
                    }
                    m_World.AddTimeEgg(egg);
                    Log.Write(role.Name + " and " + mate.Name + " made time egg " + egg.EggID + " in scene " + egg.SceneID);
                    Reply made = new Reply(GameMsgType.MSG_S2C_DoAmusementActionSuc);
                    made.Body.PutByte(10);
                    foreach (Role maker in egg.Makers)
                    {
                        SendEggs(maker, made);
                    }
                    break;
                case 11:
                    TimeEgg ripe = mate == null ? m_World.TakeTimeEgg(role, room.SceneID) : null;
                    if (ripe != null)
                    {
                        OpenTimeEgg(ripe, new Role[] { role }, (byte)LoveDance.Client.Network.OpenEggType.OpenAlone);
                    }
                    break;
            }
        }

        /// <summary>
        /// Both makers of a ripe egg on its device open it together.
        /// </summary>
        private void OpenTimeEggTogether(Role role, AmusementRoom room, int itemIndex)
        {
            foreach (uint mateID in room.Mates(role.RoleID))
            {
                Role mate = m_World.FindRole(mateID);
                TimeEgg egg = mate != null ? m_World.TimeEggsOf(role).Find(e => e.SceneID == room.SceneID && e.ItemIndex == itemIndex && e.Other(role) == mate) : null;
                if (egg != null && m_World.TakeTimeEgg(role, room.SceneID) == egg)
                {
                    OpenTimeEgg(egg, egg.Makers, (byte)LoveDance.Client.Network.OpenEggType.Together);
                    return;
                }
            }
        }

        /// <summary>
        /// Each opener gets the other's message and gift, the fixed money and, together, the extra.
        /// </summary>
        private void OpenTimeEgg(TimeEgg egg, Role[] openers, byte openType)
        {
            int extra = openers.Length > 1 ? TimeEgg.ExtraMoney : 0;
            foreach (Role opener in openers)
            {
                Role other = egg.Other(opener);
                Session session = m_World.FindSession(opener.RoleID);
                List<RoleItem> changed = m_World.GiveGoods(opener, egg.Gifts[other.RoleID]);
                if (session != null)
                {
                    session.ChangeMoney(Money_Type.GoldCoin, TimeEgg.FixedMoney + extra);
                    session.SendItems(changed);
                    session.Send(TimeEggMessages.Open(openType, opener, other, egg.Words[other.RoleID], extra, egg.Gifts[other.RoleID]));
                }
            }
            Log.Write(string.Join(" and ", System.Array.ConvertAll(openers, r => r.Name)) + " opened time egg " + egg.EggID);
            foreach (Role maker in egg.Makers)
            {
                SendEggs(maker, null);
            }
        }

        /// <summary>
        /// The role's eggs (and the message before them) to its session, where it is on line.
        /// </summary>
        private void SendEggs(Role role, GameMsgBase first)
        {
            Session session = m_World.FindSession(role.RoleID);
            if (session != null)
            {
                if (first != null)
                {
                    session.Send(first);
                }
                session.Send(TimeEggMessages.Sync(role, m_World.TimeEggsOf(role)));
            }
        }
    }
}
