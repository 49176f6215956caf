/*
 * Sets the text, colour and enabled state of a newcomer quest action button from a quest state and
 * whether the quest is within valid time.
 */
using UnityEngine;
using LoveDance.Client.Data.Quest;
using LoveDance.Client.Data.Tips;

public class FresherQuestUIStateBtn : MonoBehaviour
{
    [SerializeField]
    private UILabel m_TxtLabel;
    [SerializeField]
    private UIImageButton m_SelfImageButton;

    /// <summary>
    /// Channels are stored on a 0–255 scale and only become a usable Unity colour through
    /// GetColorHelp; used directly they would exceed Unity's 0–1 range.
    /// </summary>
    private Color m_EnableColor = new Color(118,241,255);
    private Color m_DisableColor = new Color(128,128,128);

    /// <summary>
    /// Starts from the accept-quest text, enabled, in the enable colour. UnAward switches to the
    /// prize text. Doing shows the prize text but disabled and grey. HaveAward shows the received
    /// text, disabled. Any other state keeps the defaults.
    /// </summary>
    private void SetState(QuestState qState)
    {
        string btnText = SystemTips.GetTipsContent("Quest_AcceptQuest");
        m_SelfImageButton.isEnabled = true;
        Color setColor = GetColorHelp(m_EnableColor.r,m_EnableColor.g,m_EnableColor.b);
        switch (qState)
        {
            case QuestState.UnAward:
                btnText = SystemTips.GetTipsContent("Quest_AcceptPrize");
                break;

            case QuestState.Doing:
                btnText = SystemTips.GetTipsContent("Quest_AcceptPrize");
                m_SelfImageButton.isEnabled = false;
                setColor = GetColorHelp(m_DisableColor.r,m_DisableColor.g,m_DisableColor.b);
                break;

            case QuestState.HaveAward:
                btnText = SystemTips.GetTipsContent("Quest_HaveReward");
                m_SelfImageButton.isEnabled = false;
                setColor = GetColorHelp(m_DisableColor.r, m_DisableColor.g, m_DisableColor.b);
                break;
        }
        m_TxtLabel.color = setColor;
        m_TxtLabel.text = btnText;
    }

    public void SetState(QuestState qState, bool validTime)
    {
        // Outside valid time the button is always disabled and grey with the prize text, whatever
        // the state.
        if (validTime)
        {
            SetState(qState);
        }
        else
        {
            string btnText = SystemTips.GetTipsContent("Quest_AcceptPrize");
            m_SelfImageButton.isEnabled = false;
            Color setColor = GetColorHelp(m_DisableColor.r, m_DisableColor.g, m_DisableColor.b);
            m_TxtLabel.color = setColor;
            m_TxtLabel.text = btnText;
        }
    }

    /// <summary>
    /// Scales 0–255 channels to 0–1 with full alpha; 118, 241, 255 becomes about 0.46, 0.95, 1.0.
    /// </summary>
    private Color GetColorHelp(float r,float g,float b)
    {
        float R = r/255;
        float G = g/255;
        float B = b/255;
        return new Color(R,G,B,1);
    }
}
