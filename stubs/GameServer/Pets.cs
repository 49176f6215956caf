// Stand-in of the game server: a role's pets, its eggs' incubator and its pet guide. Eggs are read from
// res/Data/PetEgg.txt (the client's columns, then the pet each hatches: PetType, PetName, Attribute, Potential),
// the incubator's prices from PetIncubator.txt and a quality's top level from PetQuality.txt.
using System;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Pet;

namespace GameServer
{
    public partial class Role
    {
        public readonly List<RolePet> Pets = new List<RolePet>();
        public uint CarryPetID;
        public ushort PetGrids = 4;
        public ushort IncubatorLevel = 1;
        /// <summary>
        /// The egg in the incubator (0: none) and when it hatches.
        /// </summary>
        public uint IncubatingEgg;
        public DateTime HatchAt;
        public bool GotGuideEgg;

        public RolePet FindPet(uint petID)
        {
            return Pets.Find(p => p.ID == petID);
        }
    }

    public class RolePetSkill
    {
        public ushort ID;
        public bool Active;
        public ushort Level;
    }

    public class RolePet
    {
        public uint ID;
        public ushort Type;
        public string Name;
        public string Nickname;
        public byte Attribute;
        public byte Potential;
        public byte Quality = 1;
        public byte Upgrade;
        public ushort Level = 1;
        public uint Exp;
        public ushort Endurance = PetRules.MaxEndurance;
        public readonly List<RolePetSkill> DanceSkills = new List<RolePetSkill>();
        public readonly List<RolePetSkill> FightSkills = new List<RolePetSkill>();

        public ushort MaxLevel
        {
            get { return PetRules.MaxLevel(Quality); }
        }

        /// <summary>
        /// As the client's PlayerPet.doDecode reads it.
        /// </summary>
        public void EncodeShort(NetWriteBuffer w)
        {
            w.PutUInt(ID);
            w.PutUShort(Type);
            w.PutPerfixString(Nickname);
            w.PutByte(Quality);
            w.PutByte(Upgrade);
            w.PutUShort(Endurance);
        }

        /// <summary>
        /// As the client's PetBaseInfo.doDecode reads it.
        /// </summary>
        public void Encode(NetWriteBuffer w)
        {
            w.PutUInt(ID);
            w.PutUShort(Type);
            w.PutPerfixString(Name);
            w.PutPerfixString(Nickname);
            w.PutByte(Attribute);
            w.PutByte(Potential);
            w.PutByte(Quality);
            w.PutByte(Upgrade);
            w.PutUShort(Level);
            w.PutUShort(MaxLevel);
            w.PutUInt(Exp);
            w.PutUInt(PetRules.LevelExp(Level));
            w.PutUShort(Endurance);
            w.PutUShort(PetRules.MaxEndurance);
            w.PutUInt(0);
            w.PutByte((byte)Money_Type.GoldCoin);
            w.PutUInt(PetRules.SkillResetPrice);
            w.PutByte((byte)DanceSkills.Count);
            w.PutByte((byte)FightSkills.Count);
            EncodeSkills(w);
        }

        /// <summary>
        /// The dance skills then the fight skills, each list as PetSkillInfo.doDecode reads its entries.
        /// </summary>
        public void EncodeSkills(NetWriteBuffer w)
        {
            foreach (List<RolePetSkill> skills in new List<RolePetSkill>[] { DanceSkills, FightSkills })
            {
                w.PutUShort((ushort)skills.Count);
                foreach (RolePetSkill skill in skills)
                {
                    EncodeSkill(w, skill);
                }
            }
        }

        public static void EncodeSkill(NetWriteBuffer w, RolePetSkill skill)
        {
            string name = PetRules.SkillName(skill.ID);
            w.PutUShort(skill.ID);
            w.PutBool(skill.Active);
            w.PutUShort(skill.Level);
            w.PutUShort(PetRules.SkillMaxLevel);
            w.PutByte((byte)Money_Type.GoldCoin);
            w.PutUInt(PetRules.SkillPrice(skill.Level));
            w.PutPerfixString(name + " Lv" + skill.Level);
            w.PutPerfixString(name + " Lv" + (skill.Level + 1));
            w.PutPerfixString(name);
            w.PutPerfixString(name);
            w.PutPerfixString(string.Empty);
            w.PutPerfixString("skill_" + skill.ID);
        }
    }

    /// <summary>
    /// The pets' rules and tables.
    /// </summary>
    public static class PetRules
    {
        public const ushort MaxEndurance = 100;
        public const ushort SkillMaxLevel = 5;
        public const uint SkillResetPrice = 50;

        private static readonly Dictionary<uint, string[]> s_Eggs = Table("PetEgg.txt");
        private static readonly Dictionary<uint, string[]> s_Incubator = Table("PetIncubator.txt");
        private static readonly Dictionary<uint, string[]> s_Qualities = Table("PetQuality.txt");

        private static Dictionary<uint, string[]> Table(string name)
        {
            Dictionary<uint, string[]> rows = new Dictionary<uint, string[]>();
            foreach (string[] row in Tables.Rows(name))
            {
                rows[uint.Parse(row[0])] = row;
            }
            return rows;
        }

        /// <summary>
        /// The egg's row of PetEgg.txt, null for an item that is no egg.
        /// </summary>
        public static string[] Egg(uint itemType)
        {
            string[] row;
            return s_Eggs.TryGetValue(itemType, out row) ? row : null;
        }

        /// <summary>
        /// The price (money type, amount) of the incubator's next level; null at the top level.
        /// </summary>
        public static string[] IncubatorNext(ushort level)
        {
            string[] row;
            return s_Incubator.ContainsKey((uint)level + 1) && s_Incubator.TryGetValue(level, out row) ? row : null;
        }

        public static ushort MaxLevel(byte quality)
        {
            string[] row;
            return s_Qualities.TryGetValue(quality, out row) ? ushort.Parse(row[2]) : (ushort)1;
        }

        public static bool HasQuality(byte quality)
        {
            return s_Qualities.ContainsKey(quality);
        }

        /// <summary>
        /// The experience from a level to the next: 100 a level.
        /// </summary>
        public static uint LevelExp(ushort level)
        {
            return 100u * level;
        }

        public static uint SkillPrice(ushort level)
        {
            return 10u * (uint)(level + 1);
        }

        public static string SkillName(ushort skillID)
        {
            return (skillID < 200 ? "Dance skill " : "Fight skill ") + skillID % 100;
        }

        /// <summary>
        /// A new pet of the egg's kind: quality 1, level 1, a dance and a fight skill to learn.
        /// </summary>
        public static RolePet Hatch(string[] egg, uint petID)
        {
            RolePet pet = new RolePet();
            pet.ID = petID;
            pet.Type = ushort.Parse(egg[8]);
            pet.Name = egg[9];
            pet.Nickname = egg[9];
            pet.Attribute = byte.Parse(egg[10]);
            pet.Potential = byte.Parse(egg[11]);
            pet.DanceSkills.Add(new RolePetSkill { ID = 101, Active = true, Level = 1 });
            pet.FightSkills.Add(new RolePetSkill { ID = 201, Active = false, Level = 0 });
            return pet;
        }
    }

    public partial class World
    {
        private uint m_nNextPetID = 1;

        public uint NewPetID()
        {
            lock (m_Lock)
            {
                return m_nNextPetID++;
            }
        }

        /// <summary>
        /// Takes count of the item from the role's bag (its stack among the expandables); returns the slot changed
        /// (an emptied slot has type 0), null, and nothing taken, where the role has less.
        /// </summary>
        public RoleItem TakeBagItem(Role role, uint type, int count)
        {
            lock (m_Lock)
            {
                ushort column = (ushort)Item_Column.ItemBagColumn_Expandable;
                RoleItem item = role.Items.Find(i => i.Column == column && i.Type == type);
                if (item == null || item.Count < count)
                {
                    return null;
                }
                item.Count = (ushort)(item.Count - count);
                if (item.Count == 0)
                {
                    role.Items.Remove(item);
                    return new RoleItem { Column = column, Index = item.Index };
                }
                return item;
            }
        }

        public uint CountBagItem(Role role, uint type)
        {
            lock (m_Lock)
            {
                RoleItem item = role.Items.Find(i => i.Column == (ushort)Item_Column.ItemBagColumn_Expandable && i.Type == type);
                return item != null ? item.Count : 0u;
            }
        }

        public RoleItem GiveBagItem(Role role, uint type)
        {
            lock (m_Lock)
            {
                List<RoleItem> changed = AddItemLocked(role, type, 1);
                return changed.Count > 0 ? changed[0] : null;
            }
        }
    }

    public partial class Session
    {
        static partial void AddPetGroupRequests()
        {
            AddPet(GameMsgType.MSG_C2S_PetEnterIncubationRoom, (s, r, q) => s.Send(s.IncubationRoom(r)));
            AddPet(GameMsgType.MSG_C2S_RequestMyPetList, (s, r, q) => s.OnRequestMyPetList(r, q.GetInt(), q.GetInt()));
            AddPet(GameMsgType.MSG_C2S_RequestChangeCarryPet, (s, r, q) => s.OnChangeCarryPet(r, q.GetUInt(), q.GetByte()));
            AddPet(GameMsgType.MSG_C2S_RequestUnloadCarryPet, (s, r, q) => s.OnUnloadCarryPet(r, q.GetByte()));
            AddPet(GameMsgType.MSG_C2S_PetGuideRequest, (s, r, q) => s.OnPetGuide(r, q.GetByte()));
            AddPet(GameMsgType.MSG_C2S_PetStartIncubation, (s, r, q) => s.OnStartIncubation(r, q.GetUShort()));
            AddPet(GameMsgType.MSG_C2S_Pet_IncubationRequest, (s, r, q) => s.Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_PetIncubationRequestRes,
                w => w.PutBool(r.IncubatingEgg != 0 && DateTime.Now >= r.HatchAt))));
            AddPet(GameMsgType.MSG_C2S_PetIncubationSpeedUp, (s, r, q) => s.OnSpeedUpIncubation(r));
            AddPet(GameMsgType.MSG_C2S_PetOpenEgg, (s, r, q) => s.OnOpenEgg(r));
            AddPet(GameMsgType.MSG_C2S_PetIncubatorLevelUp, (s, r, q) => s.OnIncubatorLevelUp(r));
            AddPetCare();
            AddDanceGroupRequests();
            AddChallengeRequests();
            AddCeremonyRequests();
        }

        static partial void AddPetCare();
        static partial void AddDanceGroupRequests();
        static partial void AddChallengeRequests();
        static partial void AddCeremonyRequests();

        private delegate void RoleHandler(Session session, Role role, NetReadBuffer request);

        /// <summary>
        /// A request of a role in the world, its body read by the handler.
        /// </summary>
        private static void AddPet(GameMsgType msgType, RoleHandler handle)
        {
            Add(msgType, () => new GameMsg_C2S_Body(msgType), (s, m) =>
            {
                Role role = s.Role;
                if (role != null)
                {
                    lock (role)
                    {
                        handle(s, role, ((GameMsg_C2S_Body)m).In);
                    }
                }
            });
        }

        private static byte[] PetCommonInfo(Role role)
        {
            NetWriteBuffer w = new NetWriteBuffer();
            RolePet carry = role.FindPet(role.CarryPetID);
            w.PutBool(carry != null);
            if (carry != null)
            {
                carry.Encode(w);
            }
            w.PutUShort(role.PetGrids);
            w.PutUShort(PetGridMax);
            return w.ToArray();
        }

        private const ushort PetGridMax = 8;

        /// <summary>
        /// The slots changed, as one refresh of their column.
        /// </summary>
        private void SendItems(params RoleItem[] items)
        {
            foreach (RoleItem item in items)
            {
                if (item != null)
                {
                    Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RefreshItem, w =>
                    {
                        w.PutUShort(item.Column);
                        w.PutUInt(item.Type);
                        w.PutUShort(1);
                        item.Encode(w);
                    }));
                }
            }
        }

        private GameMsg_S2C_Body IncubationRoom(Role role)
        {
            uint left = role.IncubatingEgg == 0 || DateTime.Now >= role.HatchAt ? 0 : (uint)Math.Ceiling((role.HatchAt - DateTime.Now).TotalSeconds);
            return new GameMsg_S2C_Body(GameMsgType.MSG_S2C_Pet_EnterIncubationRoomRes, w =>
            {
                w.PutByte(0);
                w.PutUShort(role.IncubatorLevel);
                w.PutBool(role.IncubatingEgg != 0);
                w.PutUInt(role.IncubatingEgg);
                w.PutUInt(left);
            });
        }

        /// <summary>
        /// A page of the role's pets; a page past the last gives the last.
        /// </summary>
        private void OnRequestMyPetList(Role role, int page, int count)
        {
            count = Math.Max(1, count);
            page = Math.Max(0, Math.Min(page, (role.Pets.Count - 1) / count));
            List<RolePet> pets = role.Pets.GetRange(Math.Min(page * count, role.Pets.Count), Math.Min(count, Math.Max(0, role.Pets.Count - page * count)));
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestMyPetListRes, w =>
            {
                w.PutUShort((ushort)role.Pets.Count);
                w.PutUShort(role.PetGrids);
                w.PutBool(role.PetGrids < PetGridMax);
                w.PutUShort((ushort)page);
                w.PutUShort((ushort)Math.Max(0, Math.Min(count - pets.Count, role.PetGrids - page * count - pets.Count)));
                w.PutUShort((ushort)pets.Count);
                foreach (RolePet pet in pets)
                {
                    pet.Encode(w);
                }
            }));
        }

        /// <summary>
        /// The role carries the pet; the roles in the world see it follow the role (error 1: no such pet).
        /// </summary>
        private void OnChangeCarryPet(Role role, uint petID, byte sceneID)
        {
            RolePet pet = role.FindPet(petID);
            if (pet != null)
            {
                role.CarryPetID = petID;
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestChangeCarryPetRes, w =>
            {
                w.PutByte((byte)(pet != null ? 0 : 1));
                w.PutByte(sceneID);
                if (pet != null)
                {
                    pet.Encode(w);
                }
            }));
            if (pet != null)
            {
                SyncPetToOthers(role, pet, sceneID);
            }
        }

        private void OnUnloadCarryPet(Role role, byte sceneID)
        {
            bool carried = role.CarryPetID != 0;
            role.CarryPetID = 0;
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestUnloadCarryPetRes, w => w.PutByte((byte)(carried ? 0 : 1))));
            if (carried)
            {
                SyncPetToOthers(role, null, sceneID);
            }
        }

        private void SyncPetToOthers(Role role, RolePet pet, byte sceneID)
        {
            foreach (Session other in m_World.OnlineSessions())
            {
                if (other != this)
                {
                    other.Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SyncPetChangedInfo, w =>
                    {
                        w.PutUInt(role.RoleID);
                        w.PutBool(pet != null);
                        if (pet != null)
                        {
                            pet.EncodeShort(w);
                        }
                        w.PutByte(sceneID);
                    }));
                }
            }
        }

        /// <summary>
        /// The guide's step is kept; at the step that hands an egg out, the role gets the first egg of the
        /// egg table once.
        /// </summary>
        private void OnPetGuide(Role role, byte step)
        {
            const byte ShowGetEggTipbox = 6;
            if (step != ShowGetEggTipbox)
            {
                return;
            }
            uint egg = 0;
            if (!role.GotGuideEgg)
            {
                role.GotGuideEgg = true;
                foreach (string[] row in Tables.Rows("PetEgg.txt"))
                {
                    egg = uint.Parse(row[0]);
                    break;
                }
                SendItems(m_World.GiveBagItem(role, egg));
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_PetGuideResponse, w => w.PutUInt(egg)));
        }

        /// <summary>
        /// The egg in the bag slot goes into the incubator, paid as the egg table says.
        /// </summary>
        private void OnStartIncubation(Role role, ushort index)
        {
            RoleItem item = role.Items.Find(i => i.Column == (ushort)Item_Column.ItemBagColumn_Expandable && i.Index == index);
            string[] egg = item != null ? PetRules.Egg(item.Type) : null;
            ePetStartIncubationRes error = ePetStartIncubationRes.ePetStartIncubationRes_Success;
            if (role.IncubatingEgg != 0)
            {
                error = ePetStartIncubationRes.ePetStartIncubationRes_Incubating;
            }
            else if (item == null)
            {
                error = ePetStartIncubationRes.ePetStartIncubationRes_NotFoundItem;
            }
            else if (egg == null)
            {
                error = ePetStartIncubationRes.ePetStartIncubationRes_IsNotEgg;
            }
            else if (ushort.Parse(egg[2]) > role.IncubatorLevel)
            {
                error = ePetStartIncubationRes.ePetStartIncubationRes_IncubatorLevelTooLow;
            }
            else if (!ChangeMoney((Money_Type)byte.Parse(egg[4]), -int.Parse(egg[5])))
            {
                error = ePetStartIncubationRes.ePetStartIncubationRes_NotEnoughMoney;
            }
            if (error == ePetStartIncubationRes.ePetStartIncubationRes_Success)
            {
                role.IncubatingEgg = item.Type;
                role.HatchAt = DateTime.Now.AddSeconds(uint.Parse(egg[3]));
                SendItems(m_World.TakeBagItem(role, item.Type, 1));
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_Pet_StartIncubationRes, w => w.PutByte((byte)error)));
        }

        /// <summary>
        /// The egg hatches at once, paid for the minutes left (errors as ePetIncubationSpeedUpRes: 1 no egg,
        /// 2 money).
        /// </summary>
        private void OnSpeedUpIncubation(Role role)
        {
            byte error = 0;
            string[] egg = PetRules.Egg(role.IncubatingEgg);
            if (egg == null)
            {
                error = 1;
            }
            else if (DateTime.Now < role.HatchAt)
            {
                int minutes = (int)(role.HatchAt - DateTime.Now).TotalMinutes;
                if (!ChangeMoney((Money_Type)byte.Parse(egg[6]), -minutes * int.Parse(egg[7])))
                {
                    error = 2;
                }
            }
            if (error == 0)
            {
                role.HatchAt = DateTime.Now;
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_PetIncubationSpeedUpRes, w => w.PutByte(error)));
        }

        /// <summary>
        /// A hatched egg gives its pet (errors as ePetOpenEggRes: 1 no egg, 2 not hatched, 3 no free grid).
        /// </summary>
        private void OnOpenEgg(Role role)
        {
            string[] egg = PetRules.Egg(role.IncubatingEgg);
            byte error = (byte)(egg == null ? 1 : DateTime.Now < role.HatchAt ? 2 : role.Pets.Count >= role.PetGrids ? 3 : 0);
            RolePet pet = null;
            if (error == 0)
            {
                pet = PetRules.Hatch(egg, m_World.NewPetID());
                role.Pets.Add(pet);
                role.IncubatingEgg = 0;
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_Pet_OpenEggRes, w =>
            {
                w.PutByte(error);
                w.PutUShort(pet != null ? pet.Type : (ushort)0);
                w.PutPerfixString(pet != null ? pet.Name : string.Empty);
            }));
        }

        /// <summary>
        /// Errors as ePetIncubatorLevelUpRes: 1 top level, 2 money.
        /// </summary>
        private void OnIncubatorLevelUp(Role role)
        {
            string[] price = PetRules.IncubatorNext(role.IncubatorLevel);
            byte error = (byte)(price == null ? 1 : !ChangeMoney((Money_Type)byte.Parse(price[1]), -int.Parse(price[2])) ? 2 : 0);
            if (error == 0)
            {
                role.IncubatorLevel++;
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_PetIncubatorLevelUpRes, w => w.PutByte(error)));
        }
    }
}
