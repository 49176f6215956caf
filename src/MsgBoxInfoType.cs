/// <summary>
/// The kinds of notice of the message box: a message (an invitation, a reward, a tip) stays until
/// deleted and is only marked read when opened; a function notice (new mail, a quest) is used up
/// when opened.
/// </summary>
public enum MsgBoxInfoType
{
    None = 0,
    Message = 1,
    Function = 2,
}
