using UnityEngine;

namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// The window of the players recommended as friends, which the option list beside a player
    /// belongs to.
    /// </summary>
    public class FriendRecommendControl : MonoBehaviour
    {
    }
}
