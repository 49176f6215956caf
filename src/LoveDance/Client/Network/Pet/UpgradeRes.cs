namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to upgrading a pet (GameMsg_S2C_RequestUpgradeRes.m_nErrorType); the other codes name tips Pet_UpgradeRes_N.
    /// </summary>
    public enum UpgradeRes : byte
    {
        eUR_Suc = 0,
    }
}
