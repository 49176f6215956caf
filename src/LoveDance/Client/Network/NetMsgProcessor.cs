namespace LoveDance.Client.Network
{
    /// <summary>
    /// Handles one message that arrived from the server (or a connect/disconnect notice).
    /// </summary>
    public delegate void NetMsgProcessor(GameMsgBase msg);
}
