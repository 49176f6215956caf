// Stand-in of the game server: the role's item bag and storage. Items are res/Data/ItemData.txt's rows; an item
// used gives what its genes say (GENE_EXPERIENCE: experience); the storage holds StorageCapacity slots, more
// bought with gold.
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Role
    {
        public int StorageCapacity = World.StorageCapacity;
        /// <summary>
        /// The goods the role wished for in the mall.
        /// </summary>
        public readonly List<uint> Wishes = new List<uint>();
        /// <summary>
        /// The saved outfits (ClothGroup) and the one worn.
        /// </summary>
        public readonly List<ClothGroup> ClothGroups = World.NewClothGroups();
        public byte ClothGroup = 1;
    }

    /// <summary>
    /// A saved outfit: cloth slot (ItemCloth_Type) to item id.
    /// </summary>
    public class ClothGroup
    {
        public byte ID;
        public string Name;
        public ushort VipLevel;
        public readonly SortedDictionary<byte, uint> Clothes = new SortedDictionary<byte, uint>();

        /// <summary>
        /// As the client's ClothGroupInfo.doDecode reads it.
        /// </summary>
        public void Encode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(ID);
            DataOut.PutPerfixString(Name);
            DataOut.PutUShort(VipLevel);
            DataOut.PutUShort((ushort)Clothes.Count);
            foreach (KeyValuePair<byte, uint> cloth in Clothes)
            {
                DataOut.PutByte(cloth.Key);
                DataOut.PutUInt(cloth.Value);
            }
        }
    }

    /// <summary>
    /// An item of ItemData.txt as the server needs it.
    /// </summary>
    public class ItemKind
    {
        public uint ID;
        public byte Class;
        public byte EquipType;
        public byte SubType;
        public uint ClothEffect;
        /// <summary>
        /// Gene id to its first value.
        /// </summary>
        public readonly Dictionary<ushort, int> Genes = new Dictionary<ushort, int>();

        public bool IsEquip
        {
            get { return Class == (byte)ItemClass_Type.ItemClassType_Equip; }
        }

        /// <summary>
        /// An item that is used from the bag (ItemExpandable_Type.Initiative).
        /// </summary>
        public bool IsUsable
        {
            get { return Class == (byte)ItemClass_Type.ItemClassType_Expendable && EquipType == (byte)ItemExpandable_Type.Initiative; }
        }
    }

    public partial class World
    {
        public const int StorageCapacity = 10;
        public const int StorageStep = 5;
        public const int StoragePrice = 100;
        public const string NotEnoughMoney = "Goods_NotEnoughMoney";
        public const byte ClothGroupCount = 3;

        private static readonly Dictionary<uint, ItemKind> s_ItemKinds = ItemKinds();

        private static Dictionary<uint, ItemKind> ItemKinds()
        {
            Dictionary<uint, ItemKind> kinds = new Dictionary<uint, ItemKind>();
            foreach (string[] row in Tables.Rows("ItemData.txt"))
            {
                ItemKind kind = new ItemKind();
                kind.ID = uint.Parse(row[0]);
                kind.Class = byte.Parse(row[5]);
                kind.EquipType = byte.Parse(row[6]);
                kind.SubType = byte.Parse(row[7]);
                kind.ClothEffect = uint.Parse(row[10]);
                if (row.Length > 13)
                {
                    foreach (string gene in row[13].Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] kv = gene.Split(':');
                        kind.Genes[ushort.Parse(kv[0])] = int.Parse(kv[1]);
                    }
                }
                kinds[uint.Parse(row[0])] = kind;
            }
            return kinds;
        }

        public static ItemKind FindItemKind(uint itemID)
        {
            ItemKind kind;
            s_ItemKinds.TryGetValue(itemID, out kind);
            return kind;
        }

        public static List<ClothGroup> NewClothGroups()
        {
            List<ClothGroup> groups = new List<ClothGroup>();
            for (byte id = 1; id <= ClothGroupCount; ++id)
            {
                groups.Add(new ClothGroup { ID = id, Name = "Outfit " + id, VipLevel = (ushort)(id == ClothGroupCount ? 1 : 0) });
            }
            return groups;
        }

        /// <summary>
        /// Puts count of the item in the role's bag (under m_Lock): a cloth or other equipment in a slot of
        /// its own each, the rest on one stack. Returns the slots changed.
        /// </summary>
        private List<RoleItem> AddItemLocked(Role role, uint itemID, ushort count)
        {
            List<RoleItem> changed = new List<RoleItem>();
            ItemKind kind = FindItemKind(itemID);
            if (kind == null)
            {
                return changed;
            }
            if (kind.IsEquip)
            {
                ushort column = (ushort)(kind.EquipType == (byte)ItemEquip_Type.ItemEquipType_Badge ? Item_Column.ItemBagColumn_Badge : Item_Column.ItemBagColumn_ClothCapsule);
                for (int i = 0; i < count; ++i)
                {
                    RoleItem item = new RoleItem { Column = column, Index = FreeSlot(role, column), Type = itemID, Count = 1, IsEquip = true, EffectId = kind.ClothEffect };
                    role.Items.Add(item);
                    changed.Add(item);
                }
                return changed;
            }
            ushort bag = (ushort)Item_Column.ItemBagColumn_Expandable;
            RoleItem stack = role.Items.Find(item => item.Column == bag && item.Type == itemID);
            if (stack == null)
            {
                stack = new RoleItem { Column = bag, Index = FreeSlot(role, bag), Type = itemID };
                role.Items.Add(stack);
            }
            stack.Count += count;
            changed.Add(stack);
            return changed;
        }

        private static ushort FreeSlot(Role role, ushort column)
        {
            ushort free = 0;
            while (role.Items.Exists(item => item.Column == column && item.Index == free))
            {
                ++free;
            }
            return free;
        }

        /// <summary>
        /// Uses count of the item in the slot: what its genes give is added by the caller. Null, with the
        /// slot as it is now and the genes, on success; else the error key.
        /// </summary>
        public string UseItem(Role role, ushort column, ushort index, int count, out RoleItem slot, out ItemKind kind)
        {
            lock (m_Lock)
            {
                slot = role.Items.Find(item => item.Column == column && item.Index == index);
                kind = slot != null ? FindItemKind(slot.Type) : null;
                if (kind == null || !kind.IsUsable)
                {
                    return "ItemBag_CannotUse";
                }
                if (count <= 0 || slot.Count < count)
                {
                    return "MutipleItemUse_ItemNotEnough";
                }
                slot.Count -= (ushort)count;
                if (slot.Count == 0)
                {
                    role.Items.Remove(slot);
                    slot = new RoleItem { Column = column, Index = index };
                }
                return null;
            }
        }

        /// <summary>
        /// Moves the items between the bag and the storage (each to the first free slot of the other); a move
        /// into a full storage fails with error 10. Null on success, with where each went and the slots changed.
        /// </summary>
        public ushort? MoveItems(Role role, List<KeyValuePair<ushort, ushort>> slots, List<KeyValuePair<ushort, ushort>> moved, List<RoleItem> changed)
        {
            ushort storage = (ushort)Item_Column.ItemBagColumn_Storage;
            lock (m_Lock)
            {
                List<RoleItem> items = new List<RoleItem>();
                int intoStorage = 0;
                foreach (KeyValuePair<ushort, ushort> slot in slots)
                {
                    RoleItem item = role.Items.Find(i => i.Column == slot.Key && i.Index == slot.Value);
                    if (item == null || (slot.Key != storage && slot.Key > (ushort)Item_Column.ItemBagColumn_Badge))
                    {
                        return 1;
                    }
                    items.Add(item);
                    intoStorage += slot.Key == storage ? 0 : 1;
                }
                if (role.Items.FindAll(i => i.Column == storage).Count + intoStorage > role.StorageCapacity)
                {
                    return 10;
                }
                foreach (RoleItem item in items)
                {
                    changed.Add(new RoleItem { Column = item.Column, Index = item.Index });
                    ushort to = item.Column == storage ? BagColumn(item) : storage;
                    item.Column = to;
                    item.Index = FreeSlot(role, to);
                    changed.Add(item);
                    moved.Add(new KeyValuePair<ushort, ushort>(item.Column, item.Index));
                }
                return null;
            }
        }

        private static ushort BagColumn(RoleItem item)
        {
            ItemKind kind = FindItemKind(item.Type);
            if (kind == null || !kind.IsEquip)
            {
                return (ushort)Item_Column.ItemBagColumn_Expandable;
            }
            return (ushort)(kind.EquipType == (byte)ItemEquip_Type.ItemEquipType_Badge ? Item_Column.ItemBagColumn_Badge : Item_Column.ItemBagColumn_ClothCapsule);
        }

        /// <summary>
        /// Buys StorageStep more storage slots for StoragePrice gold; false when the role has too little gold.
        /// </summary>
        public bool AddStorage(Role role)
        {
            lock (m_Lock)
            {
                if (role.Money < StoragePrice)
                {
                    return false;
                }
                role.Money -= StoragePrice;
                role.StorageCapacity += StorageStep;
                return true;
            }
        }

        public void AddWish(Role role, uint itemID)
        {
            lock (m_Lock)
            {
                if (!role.Wishes.Contains(itemID))
                {
                    role.Wishes.Add(itemID);
                }
            }
        }

        public void UpdateClothGroup(ClothGroup group, string name, Dictionary<byte, uint> clothes)
        {
            lock (m_Lock)
            {
                if (name != null)
                {
                    group.Name = name;
                }
                if (clothes != null)
                {
                    group.Clothes.Clear();
                    foreach (KeyValuePair<byte, uint> cloth in clothes)
                    {
                        group.Clothes[cloth.Key] = cloth.Value;
                    }
                }
            }
        }

        /// <summary>
        /// The rows of ChangeEquip that put on the group's clothes the role has in its bag.
        /// </summary>
        public short[,] ClothGroupRows(Role role, ClothGroup group)
        {
            short[,] rows = new short[(int)ItemCloth_Type.ItemCloth_Type_Max, 2];
            lock (m_Lock)
            {
                for (int slot = 0; slot < rows.GetLength(0); ++slot)
                {
                    uint itemID;
                    RoleItem cloth = group.Clothes.TryGetValue((byte)slot, out itemID) ? role.Items.Find(i => i.Type == itemID && i.Column == (ushort)Item_Column.ItemBagColumn_ClothCapsule) : null;
                    rows[slot, 0] = (short)(cloth != null ? cloth.Column : -1);
                    rows[slot, 1] = (short)(cloth != null ? cloth.Index : -1);
                }
            }
            return rows;
        }

        /// <summary>
        /// The outfit group of that id, null for none or one the role's VIP level doesn't open.
        /// </summary>
        public ClothGroup FindClothGroup(Role role, byte id)
        {
            lock (m_Lock)
            {
                ClothGroup group = role.ClothGroups.Find(g => g.ID == id);
                return group != null && group.VipLevel <= role.VipLevel ? group : null;
            }
        }
    }

    public partial class Session
    {
        static partial void AddBagRequests()
        {
            Add(GameMsgType.MSG_C2S_UseItem, () => new GameMsg_C2S_UseItem(), (s, m) => s.OnUseItem((GameMsg_C2S_UseItem)m));
            Add(GameMsgType.MSG_C2S_UseMutipleItem, () => new GameMsg_C2S_UseItem(GameMsgType.MSG_C2S_UseMutipleItem), (s, m) => s.OnUseItem((GameMsg_C2S_UseItem)m));
            Add(GameMsgType.MSG_C2S_GetCoolDown, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetCoolDown), (s, m) => s.Send(new GameMsg_S2C_GetCoolDown()));
            Add(GameMsgType.MSG_C2S_MoveItem, () => new GameMsg_C2S_MoveItem(), (s, m) => s.OnMoveItem((GameMsg_C2S_MoveItem)m));
            Add(GameMsgType.MSG_C2S_AddStorageCapacity, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_AddStorageCapacity), (s, m) => s.OnAddStorageCapacity());
            Add(GameMsgType.MSG_C2S_SelectClothGroup, () => new GameMsg_C2S_ClothGroup(GameMsgType.MSG_C2S_SelectClothGroup), (s, m) => s.OnSelectClothGroup((GameMsg_C2S_ClothGroup)m));
            Add(GameMsgType.MSG_C2S_UpdateClothGroup, () => new GameMsg_C2S_ClothGroup(GameMsgType.MSG_C2S_UpdateClothGroup), (s, m) => s.OnUpdateClothGroup((GameMsg_C2S_ClothGroup)m));
            Add(GameMsgType.MSG_C2S_UpdateClothGroupName, () => new GameMsg_C2S_ClothGroup(GameMsgType.MSG_C2S_UpdateClothGroupName), (s, m) => s.OnUpdateClothGroup((GameMsg_C2S_ClothGroup)m));
        }

        /// <summary>
        /// The bag's size and the storage's price, as sent at login.
        /// </summary>
        private GameMsg_S2C_SyncBagConfig BagConfig()
        {
            GameMsg_S2C_SyncBagConfig config = new GameMsg_S2C_SyncBagConfig();
            config.m_nStorageCapacity = Role.StorageCapacity;
            return config;
        }

        /// <summary>
        /// The role's outfit groups as ClothGroupData.SerializeClothGroup reads them: the one worn, then each.
        /// </summary>
        private static byte[] ClothGroups(Role role)
        {
            NetWriteBuffer buffer = new NetWriteBuffer();
            buffer.PutByte(role.ClothGroup);
            buffer.PutUShort((ushort)role.ClothGroups.Count);
            foreach (ClothGroup group in role.ClothGroups)
            {
                group.Encode(buffer);
            }
            return buffer.ToArray();
        }

        /// <summary>
        /// One item used (or several, for MSG_C2S_UseMutipleItem): its slot refreshed and what it gives added;
        /// an item that can't be used, or too few, fails.
        /// </summary>
        private void OnUseItem(GameMsg_C2S_UseItem request)
        {
            if (Role == null)
            {
                return;
            }
            RoleItem slot;
            ItemKind kind;
            int count = request.m_nMsgType == (ushort)GameMsgType.MSG_C2S_UseMutipleItem ? request.m_nCount : 1;
            string error = m_World.UseItem(Role, request.m_nColumn, request.m_nIndex, count, out slot, out kind);
            if (error != null)
            {
                Log.Write(m_strPeer + ": " + Role.Name + " can't use the item at " + request.m_nColumn + "/" + request.m_nIndex + ": " + error);
                Send(new GameMsg_S2C_UseItemFailed());
                return;
            }
            Log.Write(m_strPeer + ": " + Role.Name + " used " + count + " of item " + kind.ID + " at " + request.m_nColumn + "/" + request.m_nIndex);
            GameMsg_S2C_RefreshItem refresh = new GameMsg_S2C_RefreshItem();
            refresh.m_Item = slot;
            Send(refresh);
            if (count > 1 || request.m_nMsgType == (ushort)GameMsgType.MSG_C2S_UseMutipleItem)
            {
                GameMsg_S2C_UseMutipleItemSuc suc = new GameMsg_S2C_UseMutipleItemSuc();
                suc.m_nItemID = kind.ID;
                suc.m_nCount = count;
                Send(suc);
            }
            int exp;
            if (kind.Genes.TryGetValue((ushort)LoveDance.Client.Network.Gene.GeneType.GENE_EXPERIENCE, out exp))
            {
                AddExp((uint)(exp * count));
            }
            AddGenes(kind);
            if (World.VipCardDays(kind.ID) > 0)
            {
                uint money = Role.Money, ptBind = Role.PtBind;
                List<RoleItem> changed = new List<RoleItem>();
                List<VipPrivilege> reached = m_World.AddVipDays(Role, World.VipCardDays(kind.ID) * count, System.DateTime.Now, changed);
                SendVipChanges(Role, reached, changed, money, ptBind);
            }
        }

        private void OnMoveItem(GameMsg_C2S_MoveItem request)
        {
            if (Role == null)
            {
                return;
            }
            List<KeyValuePair<ushort, ushort>> moved = new List<KeyValuePair<ushort, ushort>>();
            List<RoleItem> changed = new List<RoleItem>();
            ushort? error = m_World.MoveItems(Role, request.m_Slots, moved, changed);
            if (error != null)
            {
                Send(new GameMsg_S2C_ErrorCode(GameMsgType.MSG_S2C_MoveItemFail, error.Value));
                return;
            }
            SendItems(changed);
            GameMsg_S2C_MoveItemSuccess suc = new GameMsg_S2C_MoveItemSuccess();
            suc.m_Slots.AddRange(moved);
            Send(suc);
        }

        /// <summary>
        /// More storage for gold; too little gold fails with error 55.
        /// </summary>
        private void OnAddStorageCapacity()
        {
            if (Role == null)
            {
                return;
            }
            if (!m_World.AddStorage(Role))
            {
                Send(new GameMsg_S2C_ErrorCode(GameMsgType.MSG_S2C_AddStorageFail, 55));
                return;
            }
            Send(new GameMsg_S2C_RefreshMoney(Role.Money));
            GameMsg_S2C_AddStorageSuccess suc = new GameMsg_S2C_AddStorageSuccess();
            suc.m_nCapacity = Role.StorageCapacity;
            Send(suc);
        }

        /// <summary>
        /// The outfit group worn from now: the client is told the group, whose clothes it puts on.
        /// </summary>
        private void OnSelectClothGroup(GameMsg_C2S_ClothGroup request)
        {
            if (Role == null)
            {
                return;
            }
            ClothGroup group = m_World.FindClothGroup(Role, request.m_nGroup);
            GameMsg_S2C_SelectClothGroupRes reply = new GameMsg_S2C_SelectClothGroupRes();
            if (group == null)
            {
                reply.m_nError = 1;
            }
            else
            {
                Role.ClothGroup = group.ID;
                reply.m_Group = group;
                SendItems(m_World.ChangeEquip(Role, m_World.ClothGroupRows(Role, group)));
            }
            Send(reply);
        }

        /// <summary>
        /// The group's clothes or name kept (a locked group keeps nothing).
        /// </summary>
        private void OnUpdateClothGroup(GameMsg_C2S_ClothGroup request)
        {
            ClothGroup group = Role != null ? m_World.FindClothGroup(Role, request.m_nGroup) : null;
            if (group == null)
            {
                return;
            }
            m_World.UpdateClothGroup(group, request.m_strName, request.m_Clothes);
        }
    }
}
