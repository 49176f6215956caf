using UnityEngine;

namespace LoveDance.Client.Logic.Friend
{
	/// <summary>
	/// The notes panel of the friend screen.
	/// </summary>
	public class FriendUI_Notes : MonoBehaviour
	{
	}
}
