using LoveDance.Client.Data.Tips;

/// <summary>
/// The separators of a quest's condition text: cs_End after each condition, cs_EndAll at the end.
/// </summary>
public class CompleteString
{
    private static CompleteString s_Instance = null;

    public string cs_End = SystemTips.GetTipsContent("Quest_CompleteEnd");
    public string cs_EndAll = SystemTips.GetTipsContent("Quest_CompleteEndAll");

    public static CompleteString Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new CompleteString();
            }
            return s_Instance;
        }
    }
}
