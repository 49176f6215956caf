/*
 * Holds a two-object option toggle whose state flag is set together with which of its two child
 * objects is shown.
 */
using UnityEngine;
using LoveDance.Client.Data.Handbook;
using LoveDance.Client.Network;

using LoveDance.Client.Network.Handbook;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Logic.Handbook;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Data.StaticData;

[System.Serializable]
public class HandbookDetailOptionBtn
{
	[SerializeField] private GameObject mEnable;
	[SerializeField] private GameObject mDisabel;

	private bool mState;
	public bool State {
		get {
			return mState;
		}
	}

	public void SetOptionState(bool state)
	{
		mState = state;
		// A true state hides mEnable and shows mDisabel, so the visible object is the opposite of
		// what the flag's name suggests.
		mEnable.SetActive (!state);
		mDisabel.SetActive (state);
	}
}
