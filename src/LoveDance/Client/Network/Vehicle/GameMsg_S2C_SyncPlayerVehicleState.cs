namespace LoveDance.Client.Network.Vehicle
{
	/// <summary>
	/// A role got on (owner and vehicle nonzero) or off a vehicle in scene m_nSceneID; m_nVehiclePos is
	/// its seat.
	/// </summary>
	public class GameMsg_S2C_SyncPlayerVehicleState : GameMsgBase
	{
		public uint m_nRoleID = 0;
		public uint m_nOwnerID = 0;
		public uint m_nVehicleID = 0;
		public int m_nVehiclePos = 0;
		public ushort m_nSceneID = 0;

		public GameMsg_S2C_SyncPlayerVehicleState()
			: base((int)GameMsgType.MSG_S2C_SyncPlayerVehicleState)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nRoleID = DataIn.GetUInt();
			m_nOwnerID = DataIn.GetUInt();
			m_nVehicleID = DataIn.GetUInt();
			m_nVehiclePos = DataIn.GetByte();
			m_nSceneID = DataIn.GetUShort();

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SyncPlayerVehicleState();
		}
	}
}
