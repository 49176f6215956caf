using UnityEngine;
using LoveDance.Client.Logic;
using LoveDance.Client.Network.Amusement;

/// <summary>
/// The park's extra experience event: while on, the experience icons are lit (ExtraExpData).
/// </summary>
public class SecenEvent_ExtraExp : MonoBehaviour
{
	public void OnAddExtraExp(AmusementEventParam_ExtraExp param)
	{
		ExtraExpData.m_ExtraExpOpen = true;
	}
}
