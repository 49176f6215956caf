using UnityEngine;

/// <summary>
/// The bubbles of the osu guide's two rounds: tap bubbles in round 1, slide bubbles in round 2.
/// When the last bubble of a round is done the player shows the dance of the round.
/// </summary>
public class GuideOsuAnimation : MonoBehaviour
{
	[SerializeField]
	private GuideOsuMatch m_Match;
	[SerializeField]
	private GameObject[] m_ClickBubbles = new GameObject[0];
	[SerializeField]
	private GuideOsuSlideMono[] m_SlideBubbles = new GuideOsuSlideMono[0];

	private int m_BubbleLeft;

	public int BubbleLeft
	{
		get { return m_BubbleLeft; }
	}

	public void StartRound(byte round)
	{
		if (round == 1)
		{
			m_BubbleLeft = m_ClickBubbles.Length;
			foreach (GameObject bubble in m_ClickBubbles)
			{
				bubble.SetActive(true);
				UIEventListener.Get(bubble).onClick = OnClickBubble;
			}
		}
		else
		{
			m_BubbleLeft = m_SlideBubbles.Length;
			foreach (GuideOsuSlideMono bubble in m_SlideBubbles)
			{
				bubble.gameObject.SetActive(true);
				bubble.InitSlideBubble(this);
				bubble.SendMessage("OnShowSlideHand");
			}
		}
	}

	void OnClickBubble(GameObject bubble)
	{
		bubble.SetActive(false);
		BubbleDone();
	}

	public void OnSlideBubble()
	{
		BubbleDone();
	}

	void BubbleDone()
	{
		m_BubbleLeft--;
		if (m_BubbleLeft == 0)
		{
			m_Match.PlayerShowDance();
		}
	}
}
