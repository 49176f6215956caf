using UnityEngine;

/// <summary>
/// The chapel level: where the groom, the bride, the minister and the guests stand, the subtitle
/// FSM that shows the couple's names, and the FSM that plays the ceremony (it sends
/// OnWeddingEndEvent when it ends).
/// </summary>
public class WeddingSceneBehaviour : CSceneBehaviour
{
	[SerializeField]
	private Transform m_StandGroomPlayer;
	[SerializeField]
	private Transform m_StandBridePlayer;
	[SerializeField]
	private Transform m_StandMinisterPlayer;
	[SerializeField]
	private Transform[] m_StandAudiencePlayer;
	[SerializeField]
	private PlayMakerFSM m_NameFSM;
	[SerializeField]
	private PlayMakerFSM m_WeddingFSM;

	public Transform StandGroomPlayer
	{
		get { return m_StandGroomPlayer; }
	}

	public Transform StandBridePlayer
	{
		get { return m_StandBridePlayer; }
	}

	public Transform StandMinisterPlayer
	{
		get { return m_StandMinisterPlayer; }
	}

	public Transform[] StandAudiencePlayer
	{
		get { return m_StandAudiencePlayer; }
	}

	public PlayMakerFSM NameFSM
	{
		get { return m_NameFSM; }
	}

	public void SetNames(string groomName, string brideName)
	{
		if (m_NameFSM != null)
		{
			m_NameFSM.FsmVariables.GetFsmString("groom").Value = groomName;
			m_NameFSM.FsmVariables.GetFsmString("bride").Value = brideName;
		}
	}

	public void StartWedding()
	{
		if (m_WeddingFSM != null)
		{
			m_WeddingFSM.SendEvent("StartWedding");
		}
	}
}
