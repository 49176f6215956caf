namespace LoveDance.Client.Network.Vehicle
{
	/// <summary>
	/// The answer to a request to ride a vehicle (GameMsg_S2C_RequestUseVehicleRes.m_nErrorType); 0 is
	/// success.
	/// </summary>
	public enum VehicleUseErrorTypes : byte
	{
		USESUCCESS = 0,
	}
}
