/*
 * Shows a waiting area while the client waits for one of a set of server replies, and gives up
 * after 30 seconds. The instance registers itself in Awake, and the static StartWaiting and
 * StopWaiting calls do nothing when no instance exists. ToWait replaces the registered processors
 * with OnMsgResponse for each awaited type, and any of those replies ends the wait through NoWait.
 */
using UnityEngine;
using LoveDance.Client.Network;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;

public class MatchWaitControl : NetMonoBehaviour
{
    private bool m_bAreaShow = false;
    private float m_fCountdown = 0.0f;
    [SerializeField]
    private GameObject m_ShowArea;

    /********************************************************/
    // Public
    /********************************************************/
    static private MatchWaitControl s_MatchWaitControl = null;

    void Awake()
    {
        s_MatchWaitControl = this;
        m_ShowArea.SetActive(false);
    }

    public override void OnDestroyEx()
    {
        s_MatchWaitControl = null;
        base.OnDestroyEx();
    }

    void Update()
    {
        if (m_bAreaShow)
        {
            m_fCountdown += Time.deltaTime;
            // Counted in frame time from ToWait. Past 30 seconds the failure tip is shown and the
            // area hidden, while the processors registered by ToWait stay in place.
            if (m_fCountdown > 30.0f)
            {
                string tipsReason = SystemTips.GetTipsContent("ConstellationMatch_Fail");
                TipsBoxMgr.ShowOKTipsBox(tipsReason, null);
                m_bAreaShow = false;
                m_fCountdown = 0.0f;
                m_ShowArea.SetActive(false);
            }
        }
    }

    static public void StartWaiting(GameMsgType msgWaiting)
    {
        StartWaiting(new GameMsgType[] { msgWaiting });
    }

    static public void StartWaiting(GameMsgType[] arMsgWaiting)
    {
        if (s_MatchWaitControl != null)
        {
            s_MatchWaitControl.ToWait(arMsgWaiting);
        }
    }

    static public void StopWaiting()
    {
        if (s_MatchWaitControl != null)
        {
            s_MatchWaitControl.NoWait();
        }
    }
    
    /********************************************************/
    // Private
    /********************************************************/
    private void ToWait(GameMsgType[] arMsgWaiting)
    {
        // A null array leaves the current state unchanged.
        if (arMsgWaiting != null)
        {
            // Earlier processors are cleared first, so only the messages awaited now end the wait.
            NetObserver.ClearNetMsgProcessor();

            for (int i = 0, len = arMsgWaiting.Length; i < len; ++i)
            {
                NetObserver.AddNetMsgProcessor((ushort)arMsgWaiting[i], OnMsgResponse);
            }

            // A room creation failure also ends any wait, whatever types were asked for.
            NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_CreatingRoomFail, OnMsgResponse);

            m_bAreaShow = true;
            m_fCountdown = 0.0f;
            m_ShowArea.SetActive(true);
        }
    }

     private void NoWait()
    {
        // Clears all processors, including those ToWait registered, and resets the timer.
        NetObserver.ClearNetMsgProcessor();

        m_bAreaShow = false;
        m_fCountdown = 0.0f;
        m_ShowArea.SetActive(false);
    }
    
    private void OnMsgResponse(GameMsgBase msg)
    {
        NoWait();
    }
}
