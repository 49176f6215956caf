/*
 * Shows the egg-opening words with a typewriter effect, then opens the reward window. Writing
 * counts as finished once the effect component is gone. After that, a two-second countdown hides
 * this window and shows the reward window, built from the same opening parameters. Skip destroys
 * the effect and goes straight to the reward window.
 */
using UnityEngine;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network.Item;

public class TimeEggUI_Message : UIWnd
{
    [SerializeField]
    private UILabel m_LabelMessage;
    private AmusementActionParam_OpenTimeEgg m_Param;
    private bool m_bStartWriter;
    private bool m_bEndWriter;

    [SerializeField]
    private TypewriterEffect m_WriterEffect;
    private int m_charsPerSecond = 10;

    private float m_DelayTime = 2.0f;

    public override void OnShowWnd(WndData wndData)
    {
        m_bEndWriter = false;
        m_bStartWriter = false;
        m_DelayTime = 2.0f;
        m_Param = wndData.ExData as AmusementActionParam_OpenTimeEgg;
        if (m_WriterEffect == null)
        {
            // The effect is added only once, in line mode at 10 characters per second; later shows
            // reuse it.
            m_WriterEffect = m_LabelMessage.gameObject.AddComponent<TypewriterEffect>();
            m_WriterEffect.m_WriteType = TypewriterEffect.WriteType.Line;
            m_WriterEffect.charsPerSecond = m_charsPerSecond;
        }
        if (m_Param != null)
        {
            m_LabelMessage.text = m_Param.m_strWords;
            m_WriterEffect.enabled = true;
            m_bStartWriter = true;
        }
        base.OnShowWnd(wndData);
    }

    private void Update()
    {
        // The end of writing is detected only by the effect reference becoming null, which for a
        // Unity component includes its destruction; this starts the two-second countdown once.
        if (m_bStartWriter && m_WriterEffect == null)
        {
            m_bStartWriter = false;
            m_bEndWriter = true;
            m_DelayTime = 2.0f;
        }

        if (m_bEndWriter)
        {
            m_DelayTime -= Time.deltaTime;
            if (m_DelayTime <= 0)
            {
                EndWritter();
                m_bEndWriter = false;
            }
        }
    }

    private void EndWritter()
    {
        UIMgr.HideUI(UIID);
        TimeEggRewardWndParam param = new TimeEggRewardWndParam();
        if (m_Param != null)
        {
            param.m_type = (OpenEggType)m_Param.m_bOpenType;
            param.m_str = m_Param.m_strPartnerName;
            // The two money amounts are summed, for example fixed 100 plus extra 50 gives 150.
            // Fixed and extra items go into one list, and gift items go into the separate extra
            // list.
            param.m_money = m_Param.m_nExtraMoneyReward + m_Param.m_nFixedMoneyReward;
            param.m_CoupleId = m_Param.m_nPartnerID;
            for (int i = 0; i < m_Param.m_listFixedReward.Count; ++i)
            {
                param.m_rewards.Add(m_Param.m_listFixedReward[i]);
            }

            for (int i = 0; i < m_Param.m_listExtraReward.Count; ++i)
            {
                param.m_rewards.Add(m_Param.m_listExtraReward[i]);
            }
			
			for (int i = 0; i < m_Param.m_listGiftReward.Count; ++i)
            {
                param.m_extraRewards.Add(m_Param.m_listGiftReward[i]);
            }
        }
        UIMgr.ShowUISync(LoveDance.Client.Common.UIFlag.UI_TimeEggReward, param);
    }

    private void OnClickBtnSkip()
    {
        if (m_WriterEffect != null)
        {
            Destroy(m_WriterEffect);
        }
        m_WriterEffect = null;
        // Clearing both flags stops Update from calling EndWritter a second time after the skip.
        m_bStartWriter = false;
        m_bEndWriter = false;
        EndWritter();
    }
}
