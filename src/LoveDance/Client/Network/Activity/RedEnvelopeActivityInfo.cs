using LoveDance.Client.Logic.Activity;

namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// The dance group's red envelopes as an activity: the common record only; its panel shows how many
    /// envelopes the role can open and leads to them.
    /// </summary>
    public class RedEnvelopeActivityInfo : CActivityCommonInfo
    {
        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == ActivityType.RedEnvelope;
        }
    }
}
