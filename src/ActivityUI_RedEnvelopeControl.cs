using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.RedEnvelope;

/// <summary>
/// Red envelopes: how many the player can still open ("RedEnvelope_CanOpen"), and the button to
/// the red envelope window.
/// </summary>
public class ActivityUI_RedEnvelopeControl : MonoBehaviour
{
    [SerializeField]
    private UILabel m_CanOpen;

    public void InitRedEnvelope()
    {
        m_CanOpen.text = SystemTips.GetTipsContent("RedEnvelope_CanOpen", new string[] { string.Empty,
            RedEnvelopeData.RedEnvelopeDataInstance.CanOpenNum.ToString() });
    }

    private void OnClickOpen()
    {
        UIMgr.ShowUISync(UIFlag.UI_RedEnvelope, null, UIFlag.UI_ActivityCenter);
    }
}
