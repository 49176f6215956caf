using System.Collections.Generic;

namespace LoveDance.Client.Network
{
    public delegate GameMsgBase GameMsgCreator();

    /// <summary>
    /// Makes the message of a frame's type, for NetworkMgr's receive thread to decode. The table is
    /// filled by the Register parts (GameMsgFactory.*.cs). Each adds its server-to-client messages
    /// with Register(GameMsgType.MSG_S2C_Foo, GameMsg_S2C_Foo.CreateMsg).
    /// </summary>
    public static partial class GameMsgFactory
    {
        private static readonly Dictionary<ushort, GameMsgCreator> s_Creators = new Dictionary<ushort, GameMsgCreator>();

        static GameMsgFactory()
        {
            RegisterLogin();
            RegisterArea1();
            RegisterArea3();
            RegisterArea4();
            RegisterPlayers();
            RegisterSocial();
            RegisterActivities();
            RegisterPetsGroups();
            RegisterWeddings();
            RegisterCore();
            RegisterRooms();
        }

        static partial void RegisterLogin();
        static partial void RegisterArea1();
        static partial void RegisterArea3();
        static partial void RegisterArea4();
        static partial void RegisterPlayers();
        static partial void RegisterSocial();
        static partial void RegisterActivities();
        static partial void RegisterPetsGroups();
        static partial void RegisterWeddings();
        static partial void RegisterCore();
        static partial void RegisterRooms();

        /// <summary>
        /// An id registered twice is a writer's slip and fails at start.
        /// </summary>
        private static void Register(GameMsgType msgType, GameMsgCreator creator)
        {
            s_Creators.Add((ushort)msgType, creator);
        }

        /// <summary>
        /// A new, empty message of that type; null when no class is registered for it.
        /// </summary>
        public static GameMsgBase CreateMsg(ushort nMsgType)
        {
            GameMsgCreator creator;
            if (s_Creators.TryGetValue(nMsgType, out creator))
            {
                return creator();
            }
            return null;
        }
    }
}
