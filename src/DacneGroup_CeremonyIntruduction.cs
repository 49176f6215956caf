using UnityEngine;
using LoveDance.Client.Loader;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroupCeremony;

/// <summary>
/// The rookie's introduction of itself, written on the room's letter texture. It opens with the text
/// last written; the room window hides it once the server has saved it.
/// </summary>
public class DacneGroup_CeremonyIntruduction : MonoBehaviour
{
	[SerializeField]
	private UITexture m_TexLetter;

	[SerializeField]
	private UIInput m_InputIntruduction;

	public void InitIntruduction(string texName)
	{
		m_TexLetter.mainTexture = UIWndLoader.GetTexture(texName);
		m_InputIntruduction.text = DanceGroupCeremonyData.m_strMyIntruduction;
	}

	public void HideIntruduction()
	{
		gameObject.SetActive(false);
	}

	void OnClickSave()
	{
		DanceGroupCeremonyData.m_strMyIntruduction = m_InputIntruduction.text;
		GameMsg_C2S_SaveCeremonyIntruduction msg = new GameMsg_C2S_SaveCeremonyIntruduction();
		msg.m_strIntruduction = m_InputIntruduction.text;
		NetworkMgr.SendMsg(msg);
	}

	void OnClickClose()
	{
		HideIntruduction();
	}
}
