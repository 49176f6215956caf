/// <summary>
/// What a tip kept in the message box (TipInfo) is about.
/// </summary>
public enum TipMsgType
{
    None = 0,
    AuctionBidNotice,
    DanceGroupInvitationAlert,
    CeremonyNotice,
    SelfWeddingAlert,
    FriendWeddingAlert,
}
