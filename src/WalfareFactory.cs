using System.Collections.Generic;
using LoveDance.Client.Logic.Activeness;
using LoveDance.Client.Logic.Signin;

/// <summary>
/// Gives the IWelfare of each EWelfareType; the welfare kinds read the data their own windows
/// keep (the sign-in board, the day's activeness boxes).
/// </summary>
public static class WalfareFactory
{
    private static readonly Dictionary<EWelfareType, IWelfare> s_Welfares = new Dictionary<EWelfareType, IWelfare>
    {
        { EWelfareType.Checkin, new CheckinWelfare() },
        { EWelfareType.Activeness, new ActivenessWelfare() },
    };

    /// <summary>
    /// Null for None, Max and any other value that is no welfare kind.
    /// </summary>
    public static IWelfare GetWalfareByType(EWelfareType type)
    {
        IWelfare welfare;
        return s_Welfares.TryGetValue(type, out welfare) ? welfare : null;
    }

    /// <summary>
    /// The monthly sign-in board; open once the server sent it.
    /// </summary>
    private sealed class CheckinWelfare : IWelfare
    {
        public bool IsOpening()
        {
            return SigninData.m_SigninParamList != null && SigninData.m_SigninParamList.Count > 0;
        }

        public bool GetState()
        {
            return SigninData.NeedToSign();
        }

        public string GetSpritName()
        {
            return "Welfare_Checkin";
        }
    }

    /// <summary>
    /// Something waits while a box the day's points unlocked is not taken.
    /// </summary>
    private sealed class ActivenessWelfare : IWelfare
    {
        /// <summary>
        /// The day's activeness is always open, as the world's shortcut bar shows it.
        /// </summary>
        public bool IsOpening()
        {
            return true;
        }

        public bool GetState()
        {
            List<ActivenessRewardInfo> rewards = ActivenessData.GetActivenessRewardsList();
            for (int i = 0; i < rewards.Count; ++i)
            {
                if (rewards[i].MinActiveness <= ActivenessData.DayActiveness && !rewards[i].Recived)
                {
                    return true;
                }
            }
            return false;
        }

        public string GetSpritName()
        {
            return "Welfare_Activeness";
        }
    }
}
