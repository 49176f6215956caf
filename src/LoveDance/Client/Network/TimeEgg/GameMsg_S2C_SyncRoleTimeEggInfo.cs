/*
 * Decodes the role's full time egg list: a ushort count, then that many TimeEggInfo entries, each
 * decoded in turn from the same buffer.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.TimeEgg
{
	/// <summary>
	/// All the time eggs of the role, as they stand now.
	/// </summary>
	public class GameMsg_S2C_SyncRoleTimeEggInfo : GameMsgBase
	{
		public List<TimeEggInfo> m_EggList = new List<TimeEggInfo>();

		public GameMsg_S2C_SyncRoleTimeEggInfo()
			: base((int)GameMsgType.MSG_S2C_SyncRoleTimeEggInfo)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// Clearing first makes a second decode replace the list rather than append to it; a
			// count of 0 leaves it empty.
			m_EggList.Clear();
			ushort count = DataIn.GetUShort();
			for (int i = 0; i < count; i++)
			{
				TimeEggInfo info = new TimeEggInfo();
				info.doDecode(DataIn);
				m_EggList.Add(info);
			}

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SyncRoleTimeEggInfo();
		}
	}
}
