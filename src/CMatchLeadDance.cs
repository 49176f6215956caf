using UnityEngine;

/// <summary>
/// Which dancer leads (the top mark). A new top dancer takes the lead once the lead has been held
/// LeadKeepTime seconds, so the lead does not flicker between close marks; the dancers are told by
/// OnLeadDance(bool).
/// </summary>
public class CMatchLeadDance
{
	public const float LeadKeepTime = 4f;

	private int m_LeadPos = -1;
	private int m_NextLeadPos = -1;
	private float m_LeadTime;

	public int LeadPos
	{
		get { return m_LeadPos; }
	}

	public void InitLead()
	{
		m_LeadPos = -1;
		m_NextLeadPos = -1;
		m_LeadTime = 0f;
	}

	/// <summary>
	/// The dancer at pos is top; the first top dancer leads at once.
	/// </summary>
	public void UpdateLead(int pos)
	{
		m_NextLeadPos = pos;
		if (m_LeadPos < 0)
		{
			ChangeLead();
		}
	}

	public void OnUpdate(float deltaTime)
	{
		m_LeadTime += deltaTime;
		if (m_NextLeadPos != m_LeadPos && m_LeadTime >= LeadKeepTime)
		{
			ChangeLead();
		}
	}

	void ChangeLead()
	{
		SetLead(m_LeadPos, false);
		m_LeadPos = m_NextLeadPos;
		m_LeadTime = 0f;
		SetLead(m_LeadPos, true);
	}

	static void SetLead(int pos, bool lead)
	{
		if (pos < 0)
		{
			return;
		}
		PlayerBase player = RoomData.GetRoomPlayerByPos(pos);
		if (player != null)
		{
			player.gameObject.SendMessage("OnLeadDance", lead, SendMessageOptions.DontRequireReceiver);
		}
	}
}
