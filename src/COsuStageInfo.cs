using System.Collections.Generic;
using LoveDance.Client.Common;

public class COsuRoundInfo
{
	/// <summary>
	/// The round's slots: 0 empty, 1 a bubble to tap, 2 to 9 a bubble to slide towards the
	/// OUS_DIRECTION of the value less 2 (2 up, 4 right, 6 down, 8 left).
	/// </summary>
	public List<int> BallList = new List<int>();
}

/// <summary>
/// The stage of the osu and super osu modes: each round its bubbles, one a slot.
/// </summary>
public class COsuStageInfo : CMatchStageInfo
{
	public const int TapBubble = 1;
	public const int SlideBubble = 2;

	private List<COsuRoundInfo> m_RoundInfoList = new List<COsuRoundInfo>();

	public List<COsuRoundInfo> RoundInfoList
	{
		get { return m_RoundInfoList; }
	}

	protected override void ClearRounds()
	{
		m_RoundInfoList.Clear();
	}

	protected override void AddShowTime(int beginRound, int endRound)
	{
	}

	protected override void AddRound(int[] slots)
	{
		COsuRoundInfo round = new COsuRoundInfo();
		round.BallList.AddRange(slots);
		m_RoundInfoList.Add(round);
	}

	/// <summary>
	/// The direction of a slide from one screen point to another, the nearest of the eight (each
	/// covers 45 degrees); reversed, the opposite one.
	/// </summary>
	public static OUS_DIRECTION CalDirection(UnityEngine.Vector2 from, UnityEngine.Vector2 to, bool bReverse)
	{
		float angle = CommonFunc.CalcAngle(from, to, false);
		int dir = (int)System.Math.Round((90f - angle) / 45f);
		if (bReverse)
		{
			dir += 4;
		}
		return (OUS_DIRECTION)(((dir % 8) + 8) % 8);
	}

	/// <summary>
	/// A slide counts if it is the bubble's direction or one of its neighbours. UP and LEFTUP are
	/// listed by hand; the others use the enum values either side.
	/// </summary>
	public static bool IsSlideSuc(OUS_DIRECTION srcDir, OUS_DIRECTION desDir)
	{
		if (desDir == OUS_DIRECTION.eOUS_DIRECTION_UP)
		{
			if (srcDir == OUS_DIRECTION.eOUS_DIRECTION_UP || srcDir == OUS_DIRECTION.eOUS_DIRECTION_RIGHTUP || srcDir == OUS_DIRECTION.eOUS_DIRECTION_LEFTUP)
			{
				return true;
			}
		}
		else if (desDir == OUS_DIRECTION.eOUS_DIRECTION_LEFTUP)
		{
			if (srcDir == OUS_DIRECTION.eOUS_DIRECTION_UP || srcDir == OUS_DIRECTION.eOUS_DIRECTION_LEFTUP || srcDir == OUS_DIRECTION.eOUS_DIRECTION_LEFT)
			{
				return true;
			}
		}
		else
		{
			if (srcDir == desDir || (srcDir == desDir - 1) || (srcDir == desDir + 1))
			{
				return true;
			}
		}
		return false;
	}
}
