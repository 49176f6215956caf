using System.Collections.Generic;
using LoveDance.Client.Common;
using UnityEngine;

/// <summary>
/// The osu and super osu match. Each bubble of the stage shows, at its slot's place, a ring's time
/// (a round over the stage's kspeed) before its beat: a tap bubble is tapped on its beat, a slide
/// bubble (super osu) pressed and slid towards its arrow (the direction or a neighbour; another is
/// a miss). A touch within the check range of the beat scores by its offset (the beats are scored
/// as the rainbow's, CRainbowBeatResult); a bubble not touched by then is missed. The last bubble
/// of a round reports the round's mark.
/// </summary>
public class COsuMatch : CRoundMarkMatch
{
	class Bubble
	{
		public GameObject m_Object;
		public float m_BeatTime;
		public int m_Round;
		public bool m_bKey;
		public int m_Direction = -1;
		public Vector2 m_PressPos;
		public bool m_bPressed;
	}

	[SerializeField]
	private RhythmCombo m_Combo;
	[SerializeField]
	private GameObject m_TapPreb;
	/// <summary>
	/// Its child Arrow is turned towards the slide (90 - direction * 45 degrees).
	/// </summary>
	[SerializeField]
	private GameObject m_SlidePreb;
	[SerializeField]
	private Transform m_BubbleParent;
	[SerializeField]
	private float m_BubbleSpace = 150f;
	/// <summary>
	/// Seconds from the beat a touch still counts.
	/// </summary>
	[SerializeField]
	private float m_CheckRange = 0.26f;

	private COsuStageInfo m_StageInfo = new COsuStageInfo();
	private CRainbowBeatResult m_Result = new CRainbowBeatResult();
	private List<Bubble> m_Bubbles = new List<Bubble>();

	public override CMatchStageInfo StageInfo
	{
		get { return m_StageInfo; }
	}

	protected override UIFlag MatchWnd
	{
		get { return RoomData.PlaySongMode == SongMode.SuperOsu ? UIFlag.UI_SuperOsu : UIFlag.UI_Osu; }
	}

	public override void OnUpdate()
	{
		base.OnUpdate();
		while (m_Bubbles.Count > 0 && CurrentTime > m_Bubbles[0].m_BeatTime + m_CheckRange)
		{
			HandleBeat(m_Bubbles[0], false);
		}
	}

	protected override void OnMatchPrepare(bool isDancer)
	{
		base.OnMatchPrepare(isDancer);
		m_Result.InitResult(m_CheckRange);
		m_Combo.ComboCount = 0;
		if (isDancer)
		{
			float roundTime = m_StageInfo.RoundTime;
			float ringTime = roundTime / m_StageInfo.mKSpeed;
			for (int round = 0; round < m_StageInfo.RoundInfoList.Count; round++)
			{
				List<int> slots = m_StageInfo.RoundInfoList[round].BallList;
				int lastBubble = slots.FindLastIndex(delegate (int b) { return b != 0; });
				for (int slot = 0; slot < slots.Count; slot++)
				{
					if (slots[slot] != 0)
					{
						float beatTime = m_StageInfo.mOffset + round * roundTime + slot * roundTime / slots.Count;
						TimeLineElement tle = new TimeLineElement();
						tle.m_functionName = "OnOsuBubble";
						tle.m_Time = beatTime - ringTime;
						tle.pushParam(slots[slot]);
						tle.pushParam(beatTime);
						tle.pushParam(round + 1);
						tle.pushParam(slot == lastBubble);
						tle.pushParam(new Vector3((slot - (slots.Count - 1) / 2f) * m_BubbleSpace, -(round % 2) * m_BubbleSpace, 0f));
						AddEvent(tle);
					}
				}
			}
		}
	}

	/// <summary>
	/// A bubble shows at its place, to be touched on its beat.
	/// </summary>
	void OnOsuBubble(TimeLineElement tle)
	{
		int kind = (int)tle.GetParamByIndex(0);
		Bubble bubble = new Bubble();
		bubble.m_BeatTime = (float)tle.GetParamByIndex(1);
		bubble.m_Round = (int)tle.GetParamByIndex(2);
		bubble.m_bKey = (bool)tle.GetParamByIndex(3);
		bubble.m_Object = (GameObject)Instantiate(kind == COsuStageInfo.TapBubble ? m_TapPreb : m_SlidePreb);
		bubble.m_Object.transform.parent = m_BubbleParent;
		bubble.m_Object.transform.localPosition = (Vector3)tle.GetParamByIndex(4);
		bubble.m_Object.SetActive(true);
		UIEventListener listener = UIEventListener.Get(bubble.m_Object);
		if (kind == COsuStageInfo.TapBubble)
		{
			listener.onClick = delegate (GameObject go) { OnTapBubble(bubble); };
		}
		else
		{
			bubble.m_Direction = kind - COsuStageInfo.SlideBubble;
			bubble.m_Object.transform.Find("Arrow").localRotation = Quaternion.Euler(0f, 0f, 90f - bubble.m_Direction * 45f);
			listener.onPress = delegate (GameObject go, bool pressed) { OnPressBubble(bubble, pressed); };
			listener.onDrag = delegate (GameObject go, Vector2 delta) { OnDragBubble(bubble, delta); };
		}
		int index = m_Bubbles.Count;
		while (index > 0 && m_Bubbles[index - 1].m_BeatTime > bubble.m_BeatTime)
		{
			index--;
		}
		m_Bubbles.Insert(index, bubble);
	}

	bool InCheckRange(Bubble bubble)
	{
		return IsMatchOpen && m_Bubbles.Contains(bubble) && m_Result.InCheckRange(CurrentTime - bubble.m_BeatTime);
	}

	void OnTapBubble(Bubble bubble)
	{
		if (InCheckRange(bubble))
		{
			HandleBeat(bubble, true);
		}
	}

	void OnPressBubble(Bubble bubble, bool pressed)
	{
		bubble.m_bPressed = pressed;
		if (pressed)
		{
			bubble.m_PressPos = UICamera.currentTouch.pos;
		}
	}

	/// <summary>
	/// A press slid over 20 pixels is judged once, by the direction from the press point.
	/// </summary>
	void OnDragBubble(Bubble bubble, Vector2 delta)
	{
		if (bubble.m_bPressed && delta.magnitude > 20f && InCheckRange(bubble))
		{
			bubble.m_bPressed = false;
			OUS_DIRECTION slide = COsuStageInfo.CalDirection(bubble.m_PressPos, UICamera.currentTouch.pos, false);
			HandleBeat(bubble, COsuStageInfo.IsSlideSuc(slide, (OUS_DIRECTION)bubble.m_Direction));
		}
	}

	void HandleBeat(Bubble bubble, bool isValid)
	{
		m_Bubbles.Remove(bubble);
		Destroy(bubble.m_Object);
		if (isValid)
		{
			m_Result.AddBeatCheck(CurrentTime - bubble.m_BeatTime);
		}
		else
		{
			m_Result.AddBeatMiss();
		}
		ShowOwnMark(bubble.m_Round, m_Result.LatestRoundMark.Value);
		if (bubble.m_bKey)
		{
			ReportRoundMark(bubble.m_Round, m_Result.LatestRoundMark.Value, m_Result.LatestBeatRank.Value, m_Result.LatestRoundRank);
			m_Result.StartNewRound();
		}
		m_Combo.ComboCount = m_Result.ComboCount.Value;
	}
}
