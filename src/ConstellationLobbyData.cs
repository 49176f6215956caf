using System.Collections.Generic;
using LoveDance.Client.Network.Constellation;

/// <summary>
/// The constellation match: whether its lobby is open (and for how long, counted down by MainLogic),
/// the player's entry into the lobby (tip of the first entry, uses left, cards) and the last match
/// found with its questions. DestroyConstellationLobby forgets the entry when the player leaves
/// the lobby; the open state and the last match stay.
/// </summary>
public static class ConstellationLobbyData
{
    public static bool IsOpen = false;
    public static float LeftOpenTime = 0f;
    public static ushort MinRoleLevel = 0;

    public static bool FirstEnter = false;
    public static string StrFirstEnterTip = string.Empty;
    public static int NMaxUseCount = 0;
    public static int NLeftUseCount = 0;
    public static List<uint> ListCard = new List<uint>();

    public static bool m_isMatchSuc = false;
    public static ConstellationMatchSucInfo CMatchSucInfo = null;
    public static List<ConstellationQuestionInfo> questionInfos = new List<ConstellationQuestionInfo>();

    public static void DestroyConstellationLobby()
    {
        FirstEnter = false;
        StrFirstEnterTip = string.Empty;
        NMaxUseCount = 0;
        NLeftUseCount = 0;
        ListCard.Clear();
        m_isMatchSuc = false;
    }
}
