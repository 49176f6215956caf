/// <summary>
/// Process-wide static store for account, anti-addiction and server-selection values, plus an
/// adult-status byte whose setter notifies the registered callback delegate.
/// </summary>
public class ThirdData
{
    
    //验证回调
    public delegate void NoDataCallBK();
    public static NoDataCallBK m_AdultCallBk;
    
    public enum TencentPlatform
    {
        None,
        QQ,
        WeChat,
    }

    //0:需要验证 1:成年玩家
    static byte m_bAdult = 1;
    public static byte Adult
    {
        get
        {
            return m_bAdult;
        }
        set
        {
            m_bAdult = value;
            // The callback runs on every assignment, even when the value is unchanged; assigning
            // before any callback is registered only stores the value.
            if (m_AdultCallBk != null)
	        {
		         m_AdultCallBk ();
	        }
        }
    }

	public static string m_AccountId = string.Empty;//登录账号Id
    public static string m_AccountName = string.Empty;
    public static string m_Pid = string.Empty; //防沉迷PID
    public static string m_Puid = string.Empty;
    public static string m_ServerId = string.Empty;//上一次登录的服
    public static string m_ServerName = string.Empty;
    public static int m_LastServerId;//通过参数传过来的上一次游戏
    public static TencentPlatform m_SelectedTencentPlatform = TencentPlatform.None;
}
