using LoveDance.Client.Network.DanceGroup;
using UnityEngine;

/// <summary>
/// On a management tab: the right the tab needs (Auth_Unknown: none).
/// </summary>
public class MyDanceGroupUI_Manage_MyAuthType : MonoBehaviour
{
	public AuthorityType AuthType = AuthorityType.Auth_Unknown;
}
