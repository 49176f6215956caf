// Stand-in of the game server: one client connection. Frames as the client's NetworkMgr writes them
// (ushort length of the whole frame, ushort message type, body).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Ranking;

namespace GameServer
{
    /// <summary>
    /// The requests of each area are added by that area's file (AddWorldRequests and the others below).
    /// </summary>
    public partial class Session
    {
        private const int HeadSize = 4;

        private delegate void Handler(Session session, GameMsgBase request);

        private class Request
        {
            public Func<GameMsgBase> Create;
            public Handler Handle;
        }

        private static readonly Dictionary<ushort, Request> s_Requests = new Dictionary<ushort, Request>();

        static Session()
        {
            Add(GameMsgType.MSG_C2S_CreateAccount, () => new GameMsg_C2S_CreateAccount(), (s, m) => s.OnCreateAccount((GameMsg_C2S_CreateAccount)m));
            Add(GameMsgType.MSG_C2S_Login, () => new GameMsg_C2S_Login(), (s, m) => s.OnLogin((GameMsg_C2S_Login)m));
            Add(GameMsgType.MSG_C2S_CreateRole, () => new GameMsg_C2S_CreateRole(), (s, m) => s.OnCreateRole((GameMsg_C2S_CreateRole)m));
            Add(GameMsgType.MSG_C2S_PlayerLogout, () => new GameMsg_C2S_PlayerLogout(), (s, m) => s.OnLogout());
            Add(GameMsgType.MSG_C2S_ChangeEquip, () => new GameMsg_C2S_ChangeEquip(), (s, m) => s.OnChangeEquip((GameMsg_C2S_ChangeEquip)m));
            Add(GameMsgType.MSG_C2S_OptionSetting, () => new GameMSG_C2S_OptionSetting(), (s, m) => s.OnOptionSetting((GameMSG_C2S_OptionSetting)m));
            Add(GameMsgType.MSG_C2S_RequestHandbookCostumeInfo, () => new GameMsg_C2S_RequestHandbookCostumeInfo(), (s, m) => s.OnRequestHandbookCostumeInfo());
            Add(GameMsgType.MSG_C2S_RequestSetCostumeState, () => new GameMsg_C2S_RequestSetCostumeState(), (s, m) => s.OnSetCostumeState((GameMsg_C2S_RequestSetCostumeState)m));
            Add(GameMsgType.MSG_C2S_GetCheckInfo, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetCheckInfo), (s, m) => s.OnGetCheckInfo());
            Add(GameMsgType.MSG_C2S_Check, () => new GameMsg_C2S_Check(), (s, m) => s.OnCheck((GameMsg_C2S_Check)m));
            Add(GameMsgType.MSG_C2S_GetAllActivitiesInfo, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetAllActivitiesInfo), (s, m) => s.OnGetAllActivitiesInfo());
            Add(GameMsgType.MSG_C2S_GetRankingDatas, () => new GameMsg_C2S_GetRankingDatas(), (s, m) => s.OnGetRankingDatas((GameMsg_C2S_GetRankingDatas)m));
            Add(GameMsgType.MSG_C2S_SendFresherQuest, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_SendFresherQuest), (s, m) => s.OnSendFresherQuest());
            Add(GameMsgType.MSG_C2S_RequestMallSpecialInfo, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_RequestMallSpecialInfo), (s, m) => s.OnRequestMallSpecialInfo());
            Add(GameMsgType.MSG_C2S_RequestMallSpecialPage, () => new GameMsg_C2S_RequestMallSpecialPage(), (s, m) => s.Send(s.m_World.SpecialMall.Page((GameMsg_C2S_RequestMallSpecialPage)m)));
            Add(GameMsgType.MSG_C2S_GetFestivalFreeGiftInfo, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetFestivalFreeGiftInfo), (s, m) => s.OnGetFestivalFreeGiftInfo());
            Add(GameMsgType.MSG_C2S_GetFestivalWishInfo, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetFestivalWishInfo), (s, m) => s.OnGetFestivalWishInfo());
            Add(GameMsgType.MSG_C2S_GetFestivalBlessInfo, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetFestivalBlessInfo), (s, m) => s.Send(new GameMsg_S2C_GetFestivalBlessInfoResult()));
            Add(GameMsgType.MSG_C2S_GetExtraActivityInfo, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetExtraActivityInfo), (s, m) => s.Send(new GameMsg_S2C_GetExtraActivityInfoResult()));
            Add(GameMsgType.MSG_C2S_GetFestivalGift, () => new GameMsg_C2S_GetFestivalGift(), (s, m) => s.OnGetFestivalGift((GameMsg_C2S_GetFestivalGift)m));
            Add(GameMsgType.MSG_C2S_FestivalWish, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_FestivalWish), (s, m) => s.OnFestivalWish());
            AddWorldRequests();
            AddSocialRequests();
            AddItemRequests();
            AddRoomRequests();
            AddPetGroupRequests();
            AddCoupleRequests();
            AddMeetingRequests();
            AddActivityRequests();
        }

        /// <summary>
        /// The world: zones, lines, settings and what the world asks for at entry.
        /// </summary>
        static partial void AddWorldRequests();
        /// <summary>
        /// Chat, friends, info cards, the personal board, mail, the message box and announcements.
        /// </summary>
        static partial void AddSocialRequests();
        /// <summary>
        /// The item bag, the mall and its cart, recharge and VIP, the handbook and cloth effects.
        /// </summary>
        static partial void AddItemRequests();
        /// <summary>
        /// The lobby, rooms, the dance matches and their results.
        /// </summary>
        static partial void AddRoomRequests();
        /// <summary>
        /// Pets and dance groups.
        /// </summary>
        static partial void AddPetGroupRequests();
        /// <summary>
        /// Couples, weddings, divorce, the studio and photos, the amusement park, time eggs and vehicles.
        /// </summary>
        static partial void AddCoupleRequests();
        /// <summary>
        /// The constellation match, encounters, heart-beat friends, the live room and the lantern.
        /// </summary>
        static partial void AddMeetingRequests();
        /// <summary>
        /// Activities, quests and rewards, the luck draw, the magic array, red envelopes, medals and guides.
        /// </summary>
        static partial void AddActivityRequests();

        private static void Add(GameMsgType msgType, Func<GameMsgBase> create, Handler handle)
        {
            Request request = new Request();
            request.Create = create;
            request.Handle = handle;
            s_Requests.Add((ushort)msgType, request);
        }

        private readonly TcpClient m_Client;
        private readonly NetworkStream m_Stream;
        private readonly World m_World;
        private readonly string m_strPeer;
        private Account m_Account = null;

        public Session(TcpClient client, World world)
        {
            m_Client = client;
            m_Client.NoDelay = true;
            m_Stream = client.GetStream();
            m_World = world;
            m_strPeer = client.Client.RemoteEndPoint.ToString();
        }

        public void Run()
        {
            Log.Write(m_strPeer + " connected");
            byte[] head = new byte[HeadSize];
            try
            {
                while (ReadFull(head, HeadSize))
                {
                    int length = BitConverter.ToUInt16(head, 0);
                    ushort msgType = BitConverter.ToUInt16(head, 2);
                    if (length < HeadSize)
                    {
                        Log.Write(m_strPeer + ": bad frame length " + length);
                        break;
                    }
                    byte[] body = new byte[length - HeadSize];
                    if (!ReadFull(body, body.Length))
                    {
                        break;
                    }
                    Handle(msgType, body);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            m_World.SetOffline(this);
            NotifyFriends();
            m_Client.Close();
            Log.Write(m_strPeer + " disconnected");
        }

        private void Handle(ushort msgType, byte[] body)
        {
            Request request;
            if (!s_Requests.TryGetValue(msgType, out request))
            {
                Log.Write(m_strPeer + ": unknown request " + msgType + " (" + (GameMsgType)msgType + "), " + body.Length + " bytes");
                return;
            }
            GameMsgBase msg = request.Create();
            NetReadBuffer dataIn = new NetReadBuffer(body);
            try
            {
                msg.doDecode(dataIn);
            }
            catch (IndexOutOfRangeException)
            {
                Log.Write(m_strPeer + ": request " + (GameMsgType)msgType + " is too short, dropped");
                return;
            }
            request.Handle(this, msg);
        }

        /// <summary>
        /// Sends a message to this client; other sessions' threads send here too (a chat line, an
        /// invitation), so one frame is written at a time. A closed connection drops it.
        /// </summary>
        public void Send(GameMsgBase msg)
        {
            NetWriteBuffer dataOut = new NetWriteBuffer();
            msg.doEncode(dataOut);
            byte[] frame = new byte[HeadSize + dataOut.Length];
            BitConverter.GetBytes((ushort)frame.Length).CopyTo(frame, 0);
            BitConverter.GetBytes(msg.m_nMsgType).CopyTo(frame, 2);
            dataOut.ToArray().CopyTo(frame, HeadSize);
            lock (m_Stream)
            {
                try
                {
                    m_Stream.Write(frame, 0, frame.Length);
                }
                catch (IOException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// The role of this connection, null before one enters the world.
        /// </summary>
        public Role Role
        {
            get { return m_Account != null ? m_Account.Role : null; }
        }

        /// <summary>
        /// Adds amount of the role's money (a negative amount takes it) and tells the client the balance;
        /// false, and nothing changed, where the role has less than it takes.
        /// </summary>
        public bool ChangeMoney(Money_Type type, int amount)
        {
            Role role = Role;
            if (role == null || !m_World.ChangeMoney(role, type, amount))
            {
                return false;
            }
            if (type == Money_Type.GoldCoin)
            {
                Send(new GameMsg_S2C_RefreshMoney(role.Money));
            }
            else if (type == Money_Type.MB)
            {
                Send(new GameMsg_S2C_RefreshPt(role.Pt, role.PtTotal));
            }
            else
            {
                Send(new GameMsg_S2C_RefreshPtBind(role.PtBind));
            }
            return true;
        }

        /// <summary>
        /// Adds experience to the role and tells the client its level (where it rose) and experience.
        /// </summary>
        public void AddExp(uint exp)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            ushort from = role.Level;
            if (m_World.AddExp(role, exp))
            {
                Send(new GameMsg_S2C_RefreshLevel(role.Level));
            }
            Send(new GameMsg_S2C_RefreshExp(role.Exp));
            if (role.Level > from)
            {
                OnLevelRaised(from, role.Level);
            }
        }

        /// <summary>
        /// The role reached the levels after from up to to (their rewards).
        /// </summary>
        partial void OnLevelRaised(ushort from, ushort to);

        private bool ReadFull(byte[] buffer, int count)
        {
            int offset = 0;
            while (offset < count)
            {
                int n = m_Stream.Read(buffer, offset, count - offset);
                if (n <= 0)
                {
                    return false;
                }
                offset += n;
            }
            return true;
        }

        private void OnCreateAccount(GameMsg_C2S_CreateAccount msg)
        {
            Account account;
            string error = m_World.CreateAccount(msg.m_strAccount, msg.m_arPwd, out account);
            GameMsg_S2C_CreateAccountRes res = new GameMsg_S2C_CreateAccountRes();
            if (error != null)
            {
                res.m_nRes = 0;
                res.m_strError = error;
                Send(res);
                Log.Write(m_strPeer + ": account " + msg.m_strAccount + " not created: " + error);
                return;
            }
            m_Account = account;
            res.m_nRes = 1;
            Send(res);
            Log.Write(m_strPeer + ": account " + account.Name + " created");
            Send(new GameMsg_S2C_RequireCreateRole());
        }

        private void OnLogin(GameMsg_C2S_Login msg)
        {
            Account account;
            string error = msg.m_nPID == 0 ? m_World.Login(msg.m_strAccountName, msg.m_arPwd, out account)
                : m_World.PlatformLogin(msg.m_nPID, msg.m_nPUID, msg.m_strToken, out account);
            GameMsg_LoginResult res = new GameMsg_LoginResult();
            if (error != null)
            {
                res.nResult = 1;
                res.m_strError = error;
                Send(res);
                Log.Write(m_strPeer + ": login " + msg.m_strAccountName + " refused: " + error);
                return;
            }
            m_Account = account;
            res.nResult = 0;
            Send(res);
            Log.Write(m_strPeer + ": " + account.Name + " logged in");
            if (account.Role == null)
            {
                Send(new GameMsg_S2C_RequireCreateRole());
            }
            else
            {
                Send(EnterWorld(account));
                m_World.SetOnline(this);
                SendWorldData();
            }
        }

        private void OnCreateRole(GameMsg_C2S_CreateRole msg)
        {
            Role role;
            string error = m_World.CreateRole(m_Account, msg.m_strRoleName, msg.m_nSex, out role);
            if (error != null)
            {
                GameMsg_S2C_CreateRoleFail fail = new GameMsg_S2C_CreateRoleFail();
                fail.m_strError = error;
                Send(fail);
                Log.Write(m_strPeer + ": role " + msg.m_strRoleName + " not created: " + error);
                return;
            }
            Log.Write(m_strPeer + ": role " + role.Name + " (" + role.RoleID + ") created for " + m_Account.Name);
            Send(EnterWorld(m_Account));
            m_World.SetOnline(this);
            SendWorldData();
        }

        private void OnGetCheckInfo()
        {
            Role role = Role;
            if (role != null)
            {
                GameMsg_S2C_GetCheckInInfoResult board = m_World.Locked(() => role.Signin.Board(DateTime.Now));
                board.m_strHelpText = Tables.Tip("Signin_HelpText");
                Send(board);
            }
        }

        /// <summary>
        /// The day signed and its reward paid; else CheckInFail says why.
        /// </summary>
        private void OnCheck(GameMsg_C2S_Check msg)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            byte error = m_World.Locked(() => role.Signin.Sign(msg.m_nDayId, DateTime.Now));
            if (error != 0)
            {
                GameMsg_S2C_CheckInFail fail = new GameMsg_S2C_CheckInFail();
                fail.m_ErrorId = error;
                Send(fail);
                return;
            }
            GameMsg_S2C_CheckInSuc suc = new GameMsg_S2C_CheckInSuc();
            suc.m_nDayId = msg.m_nDayId;
            Send(suc);
            SigninBoard.Day day = SigninBoard.Days[(int)msg.m_nDayId - 1];
            if (day.Money > 0)
            {
                ChangeMoney(Money_Type.GoldCoin, (int)day.Money);
            }
            if (day.BindCoin > 0)
            {
                ChangeMoney(Money_Type.MBbind, (int)day.BindCoin);
            }
            Log.Write(m_strPeer + ": " + role.Name + " signed day " + msg.m_nDayId);
            TellQuestChanges();
        }

        private void OnGetFestivalFreeGiftInfo()
        {
            Role role = Role;
            if (role != null)
            {
                GameMsg_S2C_GetFestivalFreeGiftInfoResult reply = new GameMsg_S2C_GetFestivalFreeGiftInfoResult();
                m_World.Locked(() => { reply.m_Gifts.AddRange(role.Festival.Gifts); return true; });
                Send(reply);
            }
        }

        private void OnGetFestivalWishInfo()
        {
            Role role = Role;
            if (role != null)
            {
                GameMsg_S2C_GetFestivalWishInfoResult reply = new GameMsg_S2C_GetFestivalWishInfoResult();
                reply.m_nWishes = m_World.Locked(() => role.Festival.Wishes);
                Send(reply);
            }
        }

        /// <summary>
        /// A gift taken: the gifts left, then its gold. One not to take fails with error 1.
        /// </summary>
        private void OnGetFestivalGift(GameMsg_C2S_GetFestivalGift request)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            if (!m_World.Locked(() => role.Festival.TakeGift(request.m_Index)))
            {
                GameMsg_S2C_FestivalFail fail = new GameMsg_S2C_FestivalFail(GameMsgType.MSG_S2C_GetFestivalGiftFail);
                fail.m_ErrorType = 1;
                Send(fail);
                return;
            }
            OnGetFestivalFreeGiftInfo();
            GameMsg_S2C_FestivalGold suc = new GameMsg_S2C_FestivalGold(GameMsgType.MSG_S2C_GetFestivalGiftSuc);
            suc.m_nMoney = FestivalBoard.GiftMoney(request.m_Index);
            Send(suc);
            ChangeMoney(Money_Type.GoldCoin, suc.m_nMoney);
        }

        /// <summary>
        /// A wish made: the card's slot, the wishes left, then its gold.
        /// </summary>
        private void OnFestivalWish()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            RoleItem card = null;
            FestivalWishError? error = m_World.Locked(() => role.Festival.Wish(role, out card));
            if (error != null)
            {
                GameMsg_S2C_FestivalFail fail = new GameMsg_S2C_FestivalFail(GameMsgType.MSG_S2C_FestivalWishFail);
                fail.m_ErrorType = (ushort)error.Value;
                Send(fail);
                return;
            }
            GameMsg_S2C_BatchRefreshItem refresh = new GameMsg_S2C_BatchRefreshItem();
            refresh.m_Items.Add(card);
            Send(refresh);
            OnGetFestivalWishInfo();
            GameMsg_S2C_FestivalGold suc = new GameMsg_S2C_FestivalGold(GameMsgType.MSG_S2C_FestivalWishSuc);
            suc.m_nMoney = FestivalBoard.WishMoney;
            Send(suc);
            ChangeMoney(Money_Type.GoldCoin, suc.m_nMoney);
        }

        /// <summary>
        /// The role keeps the setting and the client is told the state now kept.
        /// </summary>
        private void OnOptionSetting(GameMSG_C2S_OptionSetting request)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            GameMSG_S2C_OptionSettingSuc reply = new GameMSG_S2C_OptionSettingSuc();
            reply.m_nOption = request.m_nOption;
            reply.m_bState = m_World.Locked(() => role.Options[request.m_nOption] = request.m_bState);
            Send(reply);
            SendPlayerSettings(m_Account.Role);
        }

        /// <summary>
        /// The outfit saved in the item bag: the slots it changed come back as one batch refresh.
        /// </summary>
        private void OnChangeEquip(GameMsg_C2S_ChangeEquip request)
        {
            if (m_Account == null || m_Account.Role == null)
            {
                return;
            }
            GameMsg_S2C_BatchRefreshItem reply = new GameMsg_S2C_BatchRefreshItem();
            reply.m_Items.AddRange(m_World.ChangeEquip(m_Account.Role, request.itemList));
            Send(reply);
        }

        private void OnRequestHandbookCostumeInfo()
        {
            GameMsg_S2C_RequestHandbookCostumeInfo reply = new GameMsg_S2C_RequestHandbookCostumeInfo();
            reply.m_Counts.AddRange(m_World.GetHandbookCounts());
            Send(reply);
        }

        /// <summary>
        /// Answers 1 when kept, 2 for an unknown kind of state.
        /// </summary>
        private void OnSetCostumeState(GameMsg_C2S_RequestSetCostumeState request)
        {
            GameMsg_S2C_RequestSetCostumeState reply = new GameMsg_S2C_RequestSetCostumeState();
            reply.mErrorCode = (byte)(m_World.SetCostumeState(Role, request.mHandbookId, request.mType, request.mState) ? 1 : 2);
            Send(reply);
        }

        /// <summary>
        /// The page of the leaderboard and tab asked for (World.RankRoles); the requester's own rank is 0
        /// where it isn't on it.
        /// </summary>
        private void OnGetRankingDatas(GameMsg_C2S_GetRankingDatas request)
        {
            List<KeyValuePair<Role[], uint>> ranked = m_World.RankRoles(request.TypeId, (ERankingDetailType)request.RankingDetailType, DateTime.Now);
            GameMsg_S2C_GetRankingDatasSuc reply = new GameMsg_S2C_GetRankingDatasSuc();
            reply.Total = (ushort)ranked.Count;
            reply.CurrentPage = request.CurrentPage;
            reply.MyRanking = (ushort)(ranked.FindIndex(entry => Array.IndexOf(entry.Key, Role) >= 0) + 1);
            int first = request.CurrentPage * request.PageSize;
            reply.FirstRank = (ushort)(first + 1);
            for (int i = first; i < ranked.Count && i < first + request.PageSize; ++i)
            {
                reply.Roles.Add(ranked[i].Key);
                reply.Values.Add(ranked[i].Value);
                reply.ItemPackets.Add(Array.ConvertAll(ranked[i].Key, Items));
            }
            Send(reply);
        }

        private void OnRequestMallSpecialInfo()
        {
            GameMsg_S2C_MallSpecialInfo reply = new GameMsg_S2C_MallSpecialInfo();
            reply.m_Sales.Add(m_World.SpecialMall.State(SpecialMall.GroupBuying, DateTime.Now));
            reply.m_Sales.Add(m_World.SpecialMall.State(SpecialMall.LimitedEdition, DateTime.Now));
            Send(reply);
        }

        private void OnLogout()
        {
            Log.Write(m_strPeer + ": " + (m_Account != null ? m_Account.Name : "(no account)") + " logged out");
            m_World.SetOffline(this);
            NotifyFriends();
            m_Account = null;
            m_Client.Close();
        }

        /// <summary>
        /// The role gone off line leaves its park room, studio, wedding room and ceremony as each one's leave does
        /// (the others in it are told; the role, gone, is not), and the constellation lobby and the encounter queue.
        /// </summary>
        public void LeaveRooms(Role role)
        {
            AmusementRoom park = role.AmusementRoom;
            if (park != null)
            {
                lock (park)
                {
                    uint newHost = m_World.LeaveAmusementRoom(role);
                    SendRoom(park, AmusementMessages.QuitPlayer(role.RoleID, newHost, park.Password));
                }
            }
            List<KeyValuePair<Session, GameMsgBase>> sends = new List<KeyValuePair<Session, GameMsgBase>>();
            lock (m_World.Lock)
            {
                if (role.Studio != null)
                {
                    LeaveStudio(role, role.Studio, sends);
                }
            }
            foreach (KeyValuePair<Session, GameMsgBase> send in sends)
            {
                send.Key.Send(send.Value);
            }
            WeddingRoom wedding = role.WeddingRoom;
            if (wedding != null)
            {
                lock (wedding)
                {
                    LeaveWeddingRoom(role, wedding);
                }
            }
            lock (m_World.GroupLock)
            {
                OnQuitCeremony(role, role.RoleID, 0, 0);
            }
            m_World.QuitConstellationLobby(role);
            m_World.CancelEncounter(role);
        }

        /// <summary>
        /// What the client waits for before the role enters the world: its friends and black list, the
        /// mall's goods and its dance group; and the bag's size and its time eggs; then its medals.
        /// </summary>
        private void SendWorldData()
        {
            SendFriendData();
            Send(AllMallGoods());
            Send(BagConfig());
            SendEggs(Role, null);
            lock (m_World.GroupLock)
            {
                Send(MyDanceGroup(m_Account.Role, 0));
                SendCeremonyState(m_Account.Role);
            }
            SendMedals();
            SendQuests();
            SendBuffs();
            SendUnreadMails();
        }

        /// <summary>
        /// The role's data as the client's modules read it from their named buffers.
        /// </summary>
        private static GameMsg_S2C_CreateRoleSuc EnterWorld(Account account)
        {
            Role role = account.Role;
            GameMsg_S2C_CreateRoleSuc msg = new GameMsg_S2C_CreateRoleSuc();
            msg.m_strPayment = account.Name + "_" + World.ServerID;

            NetWriteBuffer bgm = new NetWriteBuffer();
            bgm.PutUShort((ushort)role.BgmMusicIDs.Count);
            for (int i = 0; i < role.BgmMusicIDs.Count; ++i)
            {
                bgm.PutUShort(role.BgmMusicIDs[i]);
            }
            msg.m_Buffers["BGM"] = bgm.ToArray();
            msg.m_Buffers["Attribute"] = Attribute(role);
            msg.m_Buffers["Item"] = Items(role);
            msg.m_Buffers["Gene"] = Genes(role);
            msg.m_Buffers["MusicBoard"] = MusicBoard.Board();
            msg.m_Buffers["VIP"] = Vip(role);
            msg.m_Buffers["ClothGroup"] = ClothGroups(role);
            msg.m_Buffers["SystemSetting"] = SystemSetting(role);
            msg.m_Buffers["Couple"] = CoupleMessages.Packet(role);
            msg.m_Buffers["Divorce"] = DivorceMessages.Packet(role);
            msg.m_Buffers["Pet"] = PetCommonInfo(role);
            msg.m_Buffers["Notification"] = InfoCenterKeys();
            // the seconds to the festival's start (FestivalData)
            NetWriteBuffer festival = new NetWriteBuffer();
            festival.PutInt(FestivalBoard.SecondsToStart);
            msg.m_Buffers["AllActivitiesConfig"] = festival.ToArray();
            return msg;
        }

        /// <summary>
        /// The role's VIP state and the VIP levels, as VIPData.LoadVIPData reads them.
        /// </summary>
        private static byte[] Vip(Role role)
        {
            NetWriteBuffer vip = new NetWriteBuffer();
            World.PutVipInfo(vip, role, DateTime.Now);
            World.PutVipPrivileges(vip);
            return vip.ToArray();
        }

        /// <summary>
        /// The server's settings as SystemManager.LoadSystemSetInfo reads them: the function switches of
        /// res/Data/FunctionSwitch.txt, recharge open and its first recharge while the role has not recharged,
        /// walking, no experience card, the guide's song (the music board's first), no heart-beat effects.
        /// </summary>
        private static byte[] SystemSetting(Role role)
        {
            NetWriteBuffer set = new NetWriteBuffer();
            List<string[]> switches = new List<string[]>(Tables.Rows("FunctionSwitch.txt"));
            set.PutUShort((ushort)switches.Count);
            foreach (string[] row in switches)
            {
                set.PutUShort((ushort)(FunctionSwitch)Enum.Parse(typeof(FunctionSwitch), row[0]));
                set.PutBool(row[1] == "1");
            }
            set.PutBool(true);
            set.PutBool(role.Recharged == 0);
            set.PutByte(0);
            set.PutUInt(0);
            set.PutInt(0);
            set.PutByte(0);
            set.PutUInt(0);
            set.PutPerfixString(new List<string[]>(Tables.Rows("Music.txt"))[0][2]);
            set.PutByte(0);
            set.PutUInt(0);
            set.PutUShort(0);
            set.PutUInt(0);
            set.PutUInt(RedEnvelopeValue);
            set.PutUInt(0);
            // the seconds between the client's shares of its location
            set.PutFloat(10f);
            set.PutPerfixString(string.Empty);
            return set.ToArray();
        }

        /// <summary>
        /// The role's items as PlayerItem.SerializeItem reads them, then its cloth effect suits' progress.
        /// </summary>
        private static byte[] Items(Role role)
        {
            NetWriteBuffer items = new NetWriteBuffer();
            items.PutUShort((ushort)role.Items.Count);
            foreach (RoleItem item in role.Items)
            {
                item.Encode(items);
            }
            World.PutSuitProgress(role, items);
            return items.ToArray();
        }

        /// <summary>
        /// The role's attributes in the order PlayerAttr.SerializeAttr reads them: its level, experience and
        /// money, its guides (Guides.cs), on line 1.
        /// </summary>
        private static byte[] Attribute(Role role)
        {
            NetWriteBuffer attr = new NetWriteBuffer();
            attr.PutUInt(role.RoleID);
            attr.PutPerfixString(role.Name);
            attr.PutByte(role.Sex);
            attr.PutByte(0);
            attr.PutUShort(role.Level);
            attr.PutUInt(role.Exp);
            attr.PutUInt(role.Money);
            attr.PutUInt(role.Pt);
            attr.PutUInt(role.PtBind);
            attr.PutByte(role.Constellation);
            attr.PutBool(role.CanChangeConstellation);
            attr.PutPerfixString(role.Birthday);
            attr.PutPerfixString(role.Signature);
            attr.PutByte(0);
            attr.PutUShort(0);
            attr.PutUInt(0);
            attr.PutInt(0);
            attr.PutBool(role.TeachGuideDone);
            attr.PutBool(role.DanceAniDone);
            attr.PutByte((byte)role.ProcGuideStep);
            attr.PutBool(false);
            attr.PutUInt(0);
            attr.PutInt(role.LineID);
            attr.PutPerfixString(World.LineName(role.LineID));
            attr.PutBool(true);
            attr.PutUInt(role.GuideFlags);
            attr.PutBool(false);
            return attr.ToArray();
        }
    }
}
