using LoveDance.Client.Common;
using UnityEngine;

/// <summary>
/// A dancer on the match stage. It answers the match's messages: queueing until the dance starts,
/// the dance at the song's speed (its BPM over DefaultBpm), a stumble on a miss, the show-time
/// dance, the bonus level of the combo, the lead, and the win or lose pose with the cheer at the
/// end. A clip the body does not have is not played.
/// </summary>
public class PlayerStageStyle : PlayerStyle
{
	/// <summary>
	/// The BPM the stage dances are made at.
	/// </summary>
	public const float DefaultBpm = 120f;

	public const string QueueAni = "Stage_Queue";
	public const string PrepareAni = "Stage_Prepare";
	public const string DanceAni = "Stage_Dance";
	public const string MissAni = "Stage_Miss";
	public const string ShowTimeAni = "Stage_ShowTime";
	public const string ShowTimeTopAni = "Stage_ShowTimeTop";
	public const string WinAni = "Stage_Win";
	public const string LoseAni = "Stage_Lose";

	private float m_DanceSpeed = 1f;
	private bool m_bDancing;
	private bool m_bLead;
	private BeatResultRank m_LastRank = BeatResultRank.None;
	private ContinuousBeatBonus m_Bonus = ContinuousBeatBonus.None;
	private AudioSource m_CheerAudio;

	public override PlayerStyleType StyleType
	{
		get { return PlayerStyleType.Stage; }
	}

	public bool IsDancing
	{
		get { return m_bDancing; }
	}

	public bool IsLead
	{
		get { return m_bLead; }
	}

	public BeatResultRank LastRank
	{
		get { return m_LastRank; }
	}

	public ContinuousBeatBonus Bonus
	{
		get { return m_Bonus; }
	}

	void PlayAni(string name)
	{
		if (OwnerAni != null && OwnerAni[name] != null)
		{
			OwnerAni[name].speed = m_DanceSpeed;
			OwnerAni.CrossFade(name);
		}
	}

	/// <summary>
	/// The match's queue: param 0 is the dance speed.
	/// </summary>
	void OnQueueState(TimeLineElement tle)
	{
		m_DanceSpeed = (float)tle.GetParamByIndex(0);
		m_bDancing = false;
		PlayAni(QueueAni);
	}

	void OnPrepareDance()
	{
		PlayAni(PrepareAni);
	}

	void OnStartDance()
	{
		m_bDancing = true;
		PlayAni(DanceAni);
	}

	void OnRankAction(BeatResultRank rank)
	{
		m_LastRank = rank;
		if (rank == BeatResultRank.Miss && m_bDancing && OwnerAni != null && OwnerAni[MissAni] != null)
		{
			OwnerAni.Blend(MissAni);
		}
	}

	void OnBonusEffect(ContinuousBeatBonus bonus)
	{
		m_Bonus = bonus;
	}

	void OnLeadDance(bool lead)
	{
		m_bLead = lead;
	}

	void OnShowTimeBegin(bool isTop)
	{
		PlayAni(isTop ? ShowTimeTopAni : ShowTimeAni);
	}

	void OnEndShowTime()
	{
		if (m_bDancing)
		{
			PlayAni(DanceAni);
		}
	}

	void OnEndAction(bool isWinner)
	{
		m_bDancing = false;
		m_Bonus = ContinuousBeatBonus.None;
		PlayAni(isWinner ? WinAni : LoseAni);
	}

	void OnEndCheer(AudioClip cheer)
	{
		if (m_CheerAudio == null)
		{
			m_CheerAudio = gameObject.AddComponent<AudioSource>();
		}
		m_CheerAudio.PlayOneShot(cheer);
	}
}
