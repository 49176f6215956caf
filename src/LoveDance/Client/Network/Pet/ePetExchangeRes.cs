namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to exchanging a pet (GameMsg_S2C_PetExchangeRes.m_nErrorCode).
    /// </summary>
    public enum ePetExchangeRes : byte
    {
        Success = 0,
    }
}
