// Stand-in of the game server: the studio. A role opens a studio of a theme of res/Data/StudioTheme.txt (its
// level, the studio cards it takes, its players), which stays open for its time; the host comes back into it,
// invites friends, changes the backdrop (res/Data/StudioBG.txt) and the group action (res/Data/StudioGroupAction.txt,
// owned where it takes no card, else bought once with pose cards), and starts the group shoot once every guest is ready.
using System;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public class Studio
    {
        public const int Seconds = 7200;
        public const uint StudioCard = 31020;
        public const uint PoseCard = 31021;
        public const int ShareReward = 10;

        public uint StudioID;
        public byte Theme;
        public uint HostID;
        public int MaxPlayers;
        public DateTime Ends;
        public byte State = (byte)StudioState.Free;
        public ushort Curtain;
        /// <summary>
        /// The roles in it by their place (the host's is 0), and each guest's state (StudioPlayerState).
        /// </summary>
        public readonly Dictionary<Role, byte> Places = new Dictionary<Role, byte>();
        public readonly Dictionary<uint, byte> States = new Dictionary<uint, byte>();
        public readonly List<ushort> Actions = new List<ushort>();
        public readonly List<uint> Invited = new List<uint>();

        public byte FreePlace()
        {
            byte place = 1;
            while (Places.ContainsValue(place))
            {
                ++place;
            }
            return place;
        }
    }

    public partial class Role
    {
        /// <summary>
        /// The studio the role opened (open until its time ends or it is closed), and the one it is in.
        /// </summary>
        public Studio OwnStudio;
        public Studio Studio;
        /// <summary>
        /// Whether the role has shared a studio photo (the first share's reward is given once).
        /// </summary>
        public bool StudioShared;
    }

    public partial class World
    {
        private readonly Dictionary<uint, Studio> m_Studios = new Dictionary<uint, Studio>();
        private uint m_nNextStudio = 1;

        public Studio OpenStudio(Role host, byte theme, int maxPlayers)
        {
            Studio studio = new Studio();
            studio.StudioID = m_nNextStudio++;
            studio.Theme = theme;
            studio.HostID = host.RoleID;
            studio.MaxPlayers = maxPlayers;
            studio.Ends = DateTime.Now.AddSeconds(Studio.Seconds);
            m_Studios[studio.StudioID] = studio;
            host.OwnStudio = studio;
            foreach (string[] row in Tables.Rows("StudioGroupAction.txt"))
            {
                if (row[1] == theme.ToString() && row[3] == "0")
                {
                    studio.Actions.Add(ushort.Parse(row[0]));
                }
            }
            return studio;
        }

        public Studio FindStudio(uint studioID)
        {
            Studio studio;
            m_Studios.TryGetValue(studioID, out studio);
            return studio;
        }

        public void CloseStudio(Studio studio)
        {
            m_Studios.Remove(studio.StudioID);
            foreach (Role role in studio.Places.Keys)
            {
                role.Studio = null;
            }
            studio.Places.Clear();
            Role host = FindRole(studio.HostID);
            if (host != null && host.OwnStudio == studio)
            {
                host.OwnStudio = null;
            }
        }
    }

    public partial class Session
    {
        private static void AddStudioRequests()
        {
            foreach (GameMsgType type in new GameMsgType[] { GameMsgType.MSG_C2S_CreateStudio, GameMsgType.MSG_C2S_TryEnterMyStudio,
                GameMsgType.MSG_C2S_ChangeCurtain, GameMsgType.MSG_C2S_ChangeMovement, GameMsgType.MSG_C2S_StudioChangeState,
                GameMsgType.MSG_C2S_StudioChangePlayerState, GameMsgType.MSG_C2S_StudioKickOutPlayer, GameMsgType.MSG_C2S_InviteStudioPlayer,
                GameMsgType.MSG_C2S_InviteeStudioResponse, GameMsgType.MSG_C2S_GetMyStudioInfo, GameMsgType.MSG_C2S_QuitStudio,
                GameMsgType.MSG_C2S_CloseStudio, GameMsgType.MSG_C2S_StudioRenew, GameMsgType.MSG_C2S_PressPhotoButtonAction })
            {
                GameMsgType msgType = type;
                Add(msgType, () => new GameMsg_C2S_Studio(msgType), (s, m) => s.OnStudio((GameMsg_C2S_Studio)m));
            }
            Add(GameMsgType.MSG_C2S_ActivitySocialShare, () => new GameMsg_C2S_Studio(GameMsgType.MSG_C2S_ActivitySocialShare), (s, m) => s.OnStudioShared((GameMsg_C2S_Studio)m));
        }

        /// <summary>
        /// A studio photo shared: the first share of the role gives its bound points.
        /// </summary>
        private void OnStudioShared(GameMsg_C2S_Studio request)
        {
            Role role = Role;
            bool first = role != null && request.m_Value == (int)ShareUIFlag.Studio && m_World.Locked(() =>
            {
                bool was = role.StudioShared;
                role.StudioShared = true;
                return !was;
            });
            Log.Write((role != null ? role.Name : m_strPeer) + " shared a photo of window " + request.m_Value + (first ? ": its first studio share" : string.Empty));
            if (first)
            {
                ChangeMoney(Money_Type.MBbind, Studio.ShareReward);
                Reply reply = new Reply(GameMsgType.MSG_S2C_ActivitySocialShare);
                reply.Body.PutByte((byte)request.m_Value);
                reply.Body.PutUShort(1);
                reply.Body.PutByte(0);
                reply.Body.PutUShort(0);
                reply.Body.PutInt(0);
                reply.Body.PutInt(Studio.ShareReward);
                reply.Body.PutUShort(0);
                Send(reply);
                Send(StudioMessages.CanShare(false));
            }
        }

        /// <summary>
        /// The row of the theme in res/Data/StudioTheme.txt (ID, RequiredLevel, RequiredItemCount,
        /// RenewItemCount, MaxPlayer), or null.
        /// </summary>
        private static string[] StudioTheme(int theme)
        {
            foreach (string[] row in Tables.Rows("StudioTheme.txt"))
            {
                if (row[0] == theme.ToString())
                {
                    return row;
                }
            }
            return null;
        }

        private void OnStudio(GameMsg_C2S_Studio request)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            List<KeyValuePair<Session, GameMsgBase>> sends = new List<KeyValuePair<Session, GameMsgBase>>();
            List<RoleItem> changed = new List<RoleItem>();
            lock (m_World.Lock)
            {
                Studio studio = role.Studio;
                if (role.OwnStudio != null && role.OwnStudio.Ends <= DateTime.Now)
                {
                    NotifyStudio(role.OwnStudio, StudioMessages.Byte(GameMsgType.MSG_S2C_StudioCloseNotification, 0), null, sends);
                    m_World.CloseStudio(role.OwnStudio);
                    studio = role.Studio;
                }
                switch ((GameMsgType)request.m_nMsgType)
                {
                    case GameMsgType.MSG_C2S_GetMyStudioInfo:
                        sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_GetMyStudioInfoSuc, role.OwnStudio != null ? role.OwnStudio.Theme : 0)));
                        break;
                    case GameMsgType.MSG_C2S_CreateStudio:
                        CreateStudio(role, request.m_Value, sends, changed);
                        break;
                    case GameMsgType.MSG_C2S_TryEnterMyStudio:
                        int enterError = role.OwnStudio == null ? 1 : (studio != null || role.Room != null || role.AmusementRoom != null) ? 3 : 0;
                        if (enterError != 0)
                        {
                            sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_TryEnterMyStudioFail, enterError)));
                            break;
                        }
                        EnterStudio(role, role.OwnStudio, 0, sends);
                        break;
                    case GameMsgType.MSG_C2S_InviteeStudioResponse:
                        AnswerStudioInvite(role, request, sends);
                        break;
                    default:
                        if (studio != null)
                        {
                            InStudio(role, studio, request, sends, changed);
                        }
                        else if (request.m_nMsgType == (int)GameMsgType.MSG_C2S_CloseStudio)
                        {
                            sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_CloseStudioFail, 2)));
                        }
                        else if (request.m_nMsgType == (int)GameMsgType.MSG_C2S_StudioChangePlayerState)
                        {
                            sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_StudioChangePlayerStateFail, 1)));
                        }
                        break;
                }
            }
            if (changed.Count > 0)
            {
                GameMsg_S2C_BatchRefreshItem refresh = new GameMsg_S2C_BatchRefreshItem();
                refresh.m_Items.AddRange(changed);
                Send(refresh);
            }
            foreach (KeyValuePair<Session, GameMsgBase> send in sends)
            {
                send.Key.Send(send.Value);
            }
        }

        private static KeyValuePair<Session, GameMsgBase> Pair(Session session, GameMsgBase msg)
        {
            return new KeyValuePair<Session, GameMsgBase>(session, msg);
        }

        /// <summary>
        /// The theme's conditions, in the order CreateStudioError names them; the cards taken, the studio
        /// opened and the host in it.
        /// </summary>
        private void CreateStudio(Role role, int theme, List<KeyValuePair<Session, GameMsgBase>> sends, List<RoleItem> changed)
        {
            string[] row = StudioTheme(theme);
            int error = 0;
            if (row == null)
            {
                error = 5;
            }
            else if (role.Level < int.Parse(row[1]))
            {
                error = 1;
            }
            else if (role.OwnStudio != null || role.Studio != null)
            {
                error = 3;
            }
            else if (theme == (int)StudioType.Lover && role.Couple == null)
            {
                error = 4;
            }
            else if (!TakeItems(role, Studio.StudioCard, int.Parse(row[2]), changed))
            {
                error = 2;
            }
            if (error != 0)
            {
                sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_CreateStudioFail, error)));
                return;
            }
            Studio studio = m_World.OpenStudio(role, (byte)theme, int.Parse(row[4]));
            Log.Write(role.Name + " opened studio " + studio.StudioID + " of theme " + theme);
            EnterStudio(role, studio, 0, sends);
        }

        /// <summary>
        /// The role comes into the studio at the place: the studio to it, the role to the others.
        /// </summary>
        private void EnterStudio(Role role, Studio studio, byte place, List<KeyValuePair<Session, GameMsgBase>> sends)
        {
            role.Studio = studio;
            studio.Places[role] = place;
            studio.States[role.RoleID] = 0;
            Reply reply = new Reply(GameMsgType.MSG_S2C_EnterStudioSuc);
            NetWriteBuffer body = reply.Body;
            body.PutUInt(studio.StudioID);
            body.PutPerfixString(m_World.FindRole(studio.HostID).Name);
            body.PutByte(studio.Theme);
            body.PutUInt((uint)Math.Max(0, (studio.Ends - DateTime.Now).TotalSeconds));
            body.PutUShort(studio.Curtain);
            body.PutUShort((ushort)studio.Places.Count);
            foreach (KeyValuePair<Role, byte> guest in studio.Places)
            {
                StudioMessages.PutPlayer(body, guest.Key, guest.Value, guest.Key.RoleID == studio.HostID, studio.States[guest.Key.RoleID], Items(guest.Key));
            }
            body.PutUShort((ushort)studio.Actions.Count);
            foreach (ushort action in studio.Actions)
            {
                body.PutUShort(action);
            }
            body.PutUShort(0);
            sends.Add(Pair(this, reply));
            sends.Add(Pair(this, StudioMessages.CanShare(!role.StudioShared)));
            Reply entered = new Reply(GameMsgType.MSG_S2C_EnterStudioPlayer);
            StudioMessages.PutPlayer(entered.Body, role, place, role.RoleID == studio.HostID, 0, Items(role));
            NotifyStudio(studio, entered, role, sends);
        }

        /// <summary>
        /// To every role in the studio but one.
        /// </summary>
        private void NotifyStudio(Studio studio, GameMsgBase msg, Role except, List<KeyValuePair<Session, GameMsgBase>> sends)
        {
            foreach (Role guest in studio.Places.Keys)
            {
                Session session = guest != except ? m_World.FindSession(guest.RoleID) : null;
                if (session != null)
                {
                    sends.Add(Pair(session, msg));
                }
            }
        }

        /// <summary>
        /// The role leaves the studio; the places past a guest's move down, as the client moves them.
        /// </summary>
        private void LeaveStudio(Role role, Studio studio, List<KeyValuePair<Session, GameMsgBase>> sends)
        {
            byte place = studio.Places[role];
            studio.Places.Remove(role);
            studio.States.Remove(role.RoleID);
            role.Studio = null;
            if (role.RoleID != studio.HostID)
            {
                foreach (Role guest in new List<Role>(studio.Places.Keys))
                {
                    if (studio.Places[guest] > place)
                    {
                        studio.Places[guest] = (byte)(studio.Places[guest] - 1);
                    }
                }
            }
            NotifyStudio(studio, StudioMessages.RoleID(GameMsgType.MSG_S2C_QuitStudioPlayer, role.RoleID), null, sends);
        }

        private void AnswerStudioInvite(Role role, GameMsg_C2S_Studio request, List<KeyValuePair<Session, GameMsgBase>> sends)
        {
            Studio studio = m_World.FindStudio(request.m_RoleID);
            if (studio == null || !studio.Invited.Remove(role.RoleID) || !request.m_Accept)
            {
                if (request.m_Accept)
                {
                    sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_InviteeStudioResponseFail, 1)));
                }
                return;
            }
            if (studio.Places.Count >= studio.MaxPlayers)
            {
                sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_InviteeStudioResponseFail, 2)));
            }
            else if (role.Studio != null || role.Room != null || role.AmusementRoom != null)
            {
                sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_InviteeStudioResponseFail, 3)));
            }
            else
            {
                Log.Write(role.Name + " came into studio " + studio.StudioID);
                EnterStudio(role, studio, studio.FreePlace(), sends);
            }
        }

        /// <summary>
        /// What a role in the studio asks: the host's requests are refused to guests with NotHost (1).
        /// </summary>
        private void InStudio(Role role, Studio studio, GameMsg_C2S_Studio request, List<KeyValuePair<Session, GameMsgBase>> sends, List<RoleItem> changed)
        {
            bool isHost = role.RoleID == studio.HostID;
            string[] theme = StudioTheme(studio.Theme);
            switch ((GameMsgType)request.m_nMsgType)
            {
                case GameMsgType.MSG_C2S_QuitStudio:
                    LeaveStudio(role, studio, sends);
                    sends.Add(Pair(this, StudioMessages.RoleID(GameMsgType.MSG_S2C_QuitStudioSuc, 0)));
                    break;
                case GameMsgType.MSG_C2S_CloseStudio:
                    if (!isHost)
                    {
                        sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_CloseStudioFail, 1)));
                        break;
                    }
                    NotifyStudio(studio, StudioMessages.Byte(GameMsgType.MSG_S2C_StudioCloseNotification, 1), null, sends);
                    m_World.CloseStudio(studio);
                    Log.Write(role.Name + " closed studio " + studio.StudioID);
                    break;
                case GameMsgType.MSG_C2S_StudioRenew:
                    if (!isHost || !TakeItems(role, Studio.StudioCard, int.Parse(theme[3]), changed))
                    {
                        sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_StudioRenewFail, isHost ? 2 : 1)));
                        break;
                    }
                    studio.Ends = studio.Ends.AddSeconds(Studio.Seconds);
                    Reply renewed = new Reply(GameMsgType.MSG_S2C_StudioRenewSuc);
                    renewed.Body.PutUInt((uint)(studio.Ends - DateTime.Now).TotalSeconds);
                    NotifyStudio(studio, renewed, null, sends);
                    break;
                case GameMsgType.MSG_C2S_ChangeCurtain:
                    bool exists = false;
                    foreach (string[] row in Tables.Rows("StudioBG.txt"))
                    {
                        exists |= row[0] == request.m_Value.ToString() && row[1] == studio.Theme.ToString();
                    }
                    if (!isHost || !exists)
                    {
                        sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_ChangeCurtainFail, isHost ? 2 : 1)));
                        break;
                    }
                    studio.Curtain = (ushort)request.m_Value;
                    sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_ChangeCurtainSuc, request.m_Value)));
                    NotifyStudio(studio, StudioMessages.Byte(GameMsgType.MSG_S2C_NotifyChangeCurtain, request.m_Value), role, sends);
                    break;
                case GameMsgType.MSG_C2S_ChangeMovement:
                    ChangeMovement(role, studio, (ushort)request.m_Value, isHost, sends, changed);
                    break;
                case GameMsgType.MSG_C2S_StudioChangeState:
                    // a toggle: from the solo state to the group's (every guest ready), from any other back
                    int error = !isHost ? 1 : 0;
                    foreach (KeyValuePair<uint, byte> state in studio.States)
                    {
                        if (error == 0 && studio.State == (byte)StudioState.Free && state.Key != role.RoleID && state.Value != (byte)StudioPlayerState.Ready)
                        {
                            error = 2;
                        }
                    }
                    if (error != 0)
                    {
                        sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_StudioChangeStateFail, error)));
                        break;
                    }
                    studio.State = (byte)(studio.State == (byte)StudioState.Free ? StudioState.Begin : StudioState.Free);
                    sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_StudioChangeStateSuc, studio.State)));
                    NotifyStudio(studio, StudioMessages.Byte(GameMsgType.MSG_S2C_NotifyChangeStudioState, studio.State), role, sends);
                    break;
                case GameMsgType.MSG_C2S_StudioChangePlayerState:
                    if (studio.State != (byte)StudioState.Free)
                    {
                        sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_StudioChangePlayerStateFail, 2)));
                        break;
                    }
                    studio.States[role.RoleID] = (byte)request.m_Value;
                    sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_StudioChangePlayerStateSuc, request.m_Value)));
                    Reply notify = new Reply(GameMsgType.MSG_S2C_NotifyStudioPlayerState);
                    notify.Body.PutUInt(role.RoleID);
                    notify.Body.PutByte((byte)request.m_Value);
                    NotifyStudio(studio, notify, role, sends);
                    break;
                case GameMsgType.MSG_C2S_StudioKickOutPlayer:
                    Role kicked = m_World.FindRole(request.m_RoleID);
                    if (!isHost || kicked == null || kicked.Studio != studio)
                    {
                        sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_StudioKickOutPlayerFail, isHost ? 2 : 1)));
                        break;
                    }
                    LeaveStudio(kicked, studio, sends);
                    sends.Add(Pair(this, StudioMessages.RoleID(GameMsgType.MSG_S2C_StudioKickOutPlayerSuc, kicked.RoleID)));
                    Session kickedSession = m_World.FindSession(kicked.RoleID);
                    if (kickedSession != null)
                    {
                        sends.Add(Pair(kickedSession, StudioMessages.RoleID(GameMsgType.MSG_S2C_QuitStudioSuc, role.RoleID)));
                    }
                    break;
                case GameMsgType.MSG_C2S_InviteStudioPlayer:
                    InviteToStudio(role, studio, request.m_Roles, sends);
                    break;
                case GameMsgType.MSG_C2S_PressPhotoButtonAction:
                    Log.Write(role.Name + " took a photo in studio " + studio.StudioID);
                    break;
            }
        }

        /// <summary>
        /// A group action of the studio's theme: one owned already, or bought with its pose cards.
        /// </summary>
        private void ChangeMovement(Role role, Studio studio, ushort action, bool isHost, List<KeyValuePair<Session, GameMsgBase>> sends, List<RoleItem> changed)
        {
            int error = isHost ? 0 : 1;
            if (error == 0 && !studio.Actions.Contains(action))
            {
                error = 2;
                foreach (string[] row in Tables.Rows("StudioGroupAction.txt"))
                {
                    if (row[0] == action.ToString() && row[1] == studio.Theme.ToString() && TakeItems(role, Studio.PoseCard, int.Parse(row[3]), changed))
                    {
                        studio.Actions.Add(action);
                        error = 0;
                    }
                }
            }
            if (error != 0)
            {
                sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_ChangeMovementFail, error)));
                return;
            }
            sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_ChangeMovementSuc, action)));
            NotifyStudio(studio, StudioMessages.Byte(GameMsgType.MSG_S2C_NotifyChangeMovement, action), role, sends);
        }

        /// <summary>
        /// Each role invited on line and in no studio gets the invitation; the first that can't refuses
        /// the whole with InviteStudioError.
        /// </summary>
        private void InviteToStudio(Role role, Studio studio, List<uint> roles, List<KeyValuePair<Session, GameMsgBase>> sends)
        {
            int error = studio.Places.Count >= studio.MaxPlayers ? 1 : 0;
            List<Session> invited = new List<Session>();
            foreach (uint roleID in roles)
            {
                Session other = m_World.FindSession(roleID);
                if (error == 0 && other == null)
                {
                    error = 2;
                }
                else if (error == 0 && (other.Role.Studio != null || other.Role.Room != null || other.Role.AmusementRoom != null))
                {
                    error = 3;
                }
                else if (error == 0)
                {
                    invited.Add(other);
                }
            }
            if (error != 0 || invited.Count == 0)
            {
                sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_InviteStudioPlayerFail, Math.Max(error, 2))));
                return;
            }
            foreach (Session other in invited)
            {
                studio.Invited.Add(other.Role.RoleID);
                Reply notice = new Reply(GameMsgType.MSG_S2C_InviteeStudioNotice);
                notice.Body.PutUInt(role.RoleID);
                notice.Body.PutPerfixString(role.Name);
                notice.Body.PutUInt(studio.StudioID);
                sends.Add(Pair(other, notice));
            }
            sends.Add(Pair(this, new Reply(GameMsgType.MSG_S2C_InviteStudioPlayerSuc)));
        }
    }
}
