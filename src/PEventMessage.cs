/// <summary>
/// Events sent to the platform SDK as numbers; the SDK side maps the same numbers.
/// </summary>
public enum PEventMessage
{
    Login = 1,
    Payment,
    UserCenter,
    BindAccount,
    SwitchAccount,
    InviteFriend,
    EnterWorld,
    ExitWorld,
    ContactUs,
    Match,
    Announcement,
    IntegralWall,
    AntiAddiction,
    VIP,
    UploadPhotoNotice,
}
