// Stand-in of the game server: the personal board's requests. A name change takes a name card (item
// 31003); the signature, the birthday and its constellation (changed once), the wishes and the genes are
// kept with the role; the partner it shows is told as the role is (what it wears, its genes, its pet).
using System;
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Player;

namespace GameServer
{
    public partial class Role
    {
        public string Signature = string.Empty;
        public string Birthday = string.Empty;
        /// <summary>
        /// The constellation (0 Aquarius ... 11 Capricorn) and whether the role may still change it.
        /// </summary>
        public byte Constellation;
        public bool CanChangeConstellation = true;
        /// <summary>
        /// The lasting genes the role holds (gene id to its first value).
        /// </summary>
        public readonly SortedDictionary<ushort, int> Genes = new SortedDictionary<ushort, int>();
    }

    public partial class World
    {
        public const uint NameCard = 31003;

        /// <summary>
        /// Renames the role (a ChangeRoleNameRes): an empty name is refused, a name another role has is taken.
        /// </summary>
        public int RenameRole(Role role, string name)
        {
            lock (m_Lock)
            {
                if (string.IsNullOrEmpty(name))
                {
                    return (int)ChangeRoleNameRes.CHANGEROLENAME_NAMEERROR;
                }
                if (m_Roles.ContainsKey(name))
                {
                    return (int)ChangeRoleNameRes.CHANGEROLENAME_REPEATEDROLENAME;
                }
                m_Roles.Remove(role.Name);
                role.Name = name;
                m_Roles[name] = role;
                return (int)ChangeRoleNameRes.CHANGEROLENAME_SUCESS;
            }
        }

        /// <summary>
        /// The constellation of a birthday (0 Aquarius from 20 January, 1 Pisces, 2 Aries, ... 11 Capricorn), as the
        /// client's change window numbers them, by the first day of the sign that starts in each month.
        /// </summary>
        public static byte ConstellationOf(int month, int day)
        {
            int[] firstDays = { 20, 19, 21, 20, 21, 22, 23, 23, 23, 24, 23, 22 };
            int sign = day >= firstDays[month - 1] ? month - 1 : month - 2;
            return (byte)((sign + 12) % 12);
        }
    }

    public partial class Session
    {
        static partial void AddBoardRequests()
        {
            Add(GameMsgType.MSG_C2S_ChangeRoleName, () => new GameMsg_C2S_String(GameMsgType.MSG_C2S_ChangeRoleName), (s, m) => s.OnChangeRoleName(((GameMsg_C2S_String)m).m_strValue));
            Add(GameMsgType.MSG_C2S_ChangeSignature, () => new GameMsg_C2S_String(GameMsgType.MSG_C2S_ChangeSignature), (s, m) => s.OnChangeSignature(((GameMsg_C2S_String)m).m_strValue));
            Add(GameMsgType.MSG_C2S_ChangeConstellation, () => new GameMsg_C2S_ChangeConstellation(), (s, m) => s.OnChangeConstellation((GameMsg_C2S_ChangeConstellation)m));
            Add(GameMsgType.MSG_C2S_GetDesireList, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetDesireList), (s, m) => s.OnGetDesireList());
            Add(GameMsgType.MSG_C2S_RemoveDesireItem, () => new GameMsg_C2S_UInt(GameMsgType.MSG_C2S_RemoveDesireItem), (s, m) => s.OnRemoveDesireItem(((GameMsg_C2S_UInt)m).m_nValue));
            AddRoleRequest(GameMsgType.MSG_C2S_GetPersonInfo, (s, m) => s.OnGetPersonInfo(m));
        }

        /// <summary>
        /// A role (the partner) as the board shows it, as PersonInfo.doDecode reads it: what it wears, its genes
        /// and its carried pet.
        /// </summary>
        private void OnGetPersonInfo(Role other)
        {
            if (other == null)
            {
                return;
            }
            RolePet pet = other.FindPet(other.CarryPetID);
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_PERSON_BOARD_INFO_RESULT, w =>
            {
                w.PutUInt(other.RoleID);
                w.PutPerfixString(other.Name);
                w.PutByte(other.Sex);
                w.PutByte(0);
                byte[] items = Items(other);
                w.PutUShort((ushort)items.Length);
                w.PutBytes(items);
                byte[] genes = m_World.Locked(() => Genes(other));
                w.PutUShort((ushort)genes.Length);
                w.PutBytes(genes);
                w.PutBool(pet != null);
                if (pet != null)
                {
                    pet.EncodeShort(w);
                    w.PutUInt(pet.ID);
                    w.PutByte((byte)pet.DanceSkills.Count);
                    w.PutByte((byte)pet.FightSkills.Count);
                    pet.EncodeSkills(w);
                }
            }));
        }

        /// <summary>
        /// A name card is used up by a change; without one the client's own check stops the request.
        /// </summary>
        private void OnChangeRoleName(string name)
        {
            if (Role == null)
            {
                return;
            }
            int result = (int)ChangeRoleNameRes.CHANGEROLENAME_NOTENOUGH_RMB;
            if (m_World.CountBagItem(Role, World.NameCard) > 0)
            {
                result = m_World.RenameRole(Role, name);
                if (result == (int)ChangeRoleNameRes.CHANGEROLENAME_SUCESS)
                {
                    SendItems(m_World.TakeBagItem(Role, World.NameCard, 1));
                }
            }
            Log.Write(m_strPeer + ": role " + Role.RoleID + " asks for the name " + name + ": " + (ChangeRoleNameRes)result);
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_ChangePlayerNameResult, w =>
            {
                w.PutInt(result);
                w.PutUInt(Role.RoleID);
                w.PutPerfixString(Role.Name);
            }));
        }

        private void OnChangeSignature(string signature)
        {
            if (Role == null)
            {
                return;
            }
            Role.Signature = signature ?? string.Empty;
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_ChangeSignature, w => w.PutByte(0)));
        }

        /// <summary>
        /// The birthday's constellation; a date that isn't one is invalid, the same sign is refused, and a role
        /// changes it once.
        /// </summary>
        private void OnChangeConstellation(GameMsg_C2S_ChangeConstellation request)
        {
            if (Role == null)
            {
                return;
            }
            ENChangeConstellationResult result;
            DateTime birthday;
            string date = request.m_szYear + "-" + request.m_szMonth + "-" + request.m_szDay;
            if (!DateTime.TryParse(date, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out birthday) || birthday > DateTime.Now)
            {
                result = ENChangeConstellationResult.EN_CHANGE_CONSTELLATION_INVALID;
            }
            else if (!Role.CanChangeConstellation)
            {
                result = ENChangeConstellationResult.EN_CHANGE_CONSTELLATION_FAIL;
            }
            else if (World.ConstellationOf(birthday.Month, birthday.Day) == Role.Constellation)
            {
                result = ENChangeConstellationResult.EN_CHANGE_CONSTELLATION_SAME;
            }
            else
            {
                Role.Constellation = World.ConstellationOf(birthday.Month, birthday.Day);
                Role.Birthday = birthday.ToString("yyyyMMdd");
                Role.CanChangeConstellation = false;
                result = ENChangeConstellationResult.EN_CHANGE_CONSTELLATION_SUCCESS;
            }
            Log.Write(m_strPeer + ": " + Role.Name + " changes the birthday to " + date + ": " + result);
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_ChangeConstellationRes, w => w.PutByte((byte)result)));
        }

        private void OnGetDesireList()
        {
            if (Role == null)
            {
                return;
            }
            List<uint> wishes = m_World.Locked(() => new List<uint>(Role.Wishes));
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_GetDesireListSuc, w =>
            {
                w.PutUShort((ushort)wishes.Count);
                foreach (uint wish in wishes)
                {
                    w.PutUInt(wish);
                }
            }));
        }

        private void OnRemoveDesireItem(uint itemID)
        {
            if (Role == null)
            {
                return;
            }
            bool removed = m_World.Locked(() => Role.Wishes.Remove(itemID));
            if (removed)
            {
                Send(new GameMsg_S2C_UInt(GameMsgType.MSG_S2C_RemoveDesireSuc, itemID));
            }
            else
            {
                Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_MALL_REMOVE_DESIRE_FAIL, w => w.PutPerfixString("Goods_NotWished")));
            }
        }

        /// <summary>
        /// What a used item's lasting genes give (all but the experience gene, which is experience at once):
        /// the gene is the role's, told to the client with all its buffs.
        /// </summary>
        private void AddGenes(ItemKind kind)
        {
            foreach (KeyValuePair<ushort, int> gene in kind.Genes)
            {
                if (gene.Key == (ushort)LoveDance.Client.Network.Gene.GeneType.GENE_EXPERIENCE)
                {
                    continue;
                }
                m_World.Locked(() => Role.Genes[gene.Key] = gene.Value);
                Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_AddGene, w =>
                {
                    w.PutUShort(gene.Key);
                    w.PutInt(gene.Value);
                }));
                SendBuffs();
            }
        }

        private void SendBuffs()
        {
            byte[] genes = m_World.Locked(() => Genes(Role));
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_GetAllBuff, w => w.PutBytes(genes)));
        }

        /// <summary>
        /// The role's genes, as PlayerGene.SerializeGene and GameMsg_S2C_GetAllBuff read them.
        /// </summary>
        private static byte[] Genes(Role role)
        {
            NetWriteBuffer genes = new NetWriteBuffer();
            genes.PutUShort((ushort)role.Genes.Count);
            foreach (KeyValuePair<ushort, int> gene in role.Genes)
            {
                genes.PutUShort(gene.Key);
                genes.PutInt(gene.Value);
            }
            return genes.ToArray();
        }
    }
}
