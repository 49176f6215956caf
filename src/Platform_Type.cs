/// <summary>
/// The channel the client was built for; Internal is the game's own account login.
/// </summary>
public enum Platform_Type
{
    NONE = 0,
    Internal,
    UC,
    UCWeb,
    MIUI,
    MUMAYI,
    BAIDU,
    ANZHI,
    DownJoy,
    I4399,
    ALIBABA,
    YYGAME,
    SY37,
    KUGOU,
    VIVO,
    WL91,
    PPHelp,
    TONGBUTUI,
    KUAIYONG,
    AISI,
    IIAPPLE,
    Efunfun,
}
