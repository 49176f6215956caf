/*
 * A singleton that turns a signed offset from the check point into a range side or a result rank.
 * Negative offsets are measured against a left width and the rest against a right width. InitData
 * builds one pair of widths per rank, Bad to Perfect, each a smaller share of the CheckArea
 * widths, then extends only the total right width by the miss area. CalcResultRankByPercent ranks
 * a length ratio and does not use these widths.
 */
using System.Collections.Generic;
using UnityEngine;

//节奏系统点的范围检查
public class CRhythmRange
{
	Vector2 m_pointTotalRange = Vector2.zero;    //节奏点总的范围{Down:左右} {Up:PerfectL-OfffsetL-OfffsetR-PerfectR}
	Dictionary<BeatResultRank, Vector2> m_dicPointRange = new Dictionary<BeatResultRank, Vector2>();

	//构造函数
	private CRhythmRange()
	{
		InitData();
	}

	//单实例模式
	private static CRhythmRange instance = null;
	private static readonly object padlock = new object();
	public static CRhythmRange Instance
	{
		get
		{
			if (instance == null)
			{
				// The second null test runs under the lock, so only the first thread to take the
				// lock constructs the instance.
				lock (padlock)
				{
					if (instance == null)
					{
						instance = new CRhythmRange();
					}
				}
			}

			return instance;
		}
	}

	//初始化相关数据
	private void InitData()
	{
		//Down左右
		m_pointTotalRange.x = CRhythmMode.CheckAreaLeft;
		m_pointTotalRange.y = CRhythmMode.CheckAreaRight;

		// The table is filled only while empty, so Add never meets a key that is already present.
		if (m_dicPointRange.Count <= 0)
		{//最坏的范围，最好的范围

			///四个等级的轨道比例 bad, good, cool, perfect 比例 resultRange / beatDownRange 
            Dictionary<BeatResultRank, float> rangeScaleDic = new Dictionary<BeatResultRank, float>( ) 
            {
				{BeatResultRank.Bad,		1.0f},
				{BeatResultRank.Good,		0.84615386f},
				{BeatResultRank.Cool,		0.53846157f},
				{BeatResultRank.Perfect,	0.23076923f},
            };

			//计算四个等级的球总宽度
			for (BeatResultRank enumResult = BeatResultRank.Bad; enumResult <= BeatResultRank.Perfect; ++enumResult)
			{
				float fResultDint = rangeScaleDic[enumResult];

				// For example, if CheckAreaLeft were 100, Good would reach 84.6 to the left and
				// Perfect 23.1. With positive widths, each rank's range lies inside the one before
				// it.
				Vector2 scaleRange = new Vector2(m_pointTotalRange.x * fResultDint,
					m_pointTotalRange.y * fResultDint);

				m_dicPointRange.Add(enumResult, scaleRange);
			}
		}


		//最大的范围
		m_pointTotalRange.y += CRhythmMode.MissAreaRight;
	}

	//检查球是否在范围内
	public RhythmBallRange CheckBallInRange(float range)
	{
		RhythmBallRange eRange = RhythmBallRange.Right;

		// For example, with a left width of 100, -80 is Range and -120 is Left. Offsets of 0 and
		// above are tested against the right width, which includes the miss area.
		if (range < 0)
		{//左边
			eRange = RhythmBallRange.Left;            //{bad,good,cool,perfect}
			if (Mathf.Abs(range) <= m_pointTotalRange.x)
			{//在范围内
				eRange = RhythmBallRange.Range;
			}
		}
		else
		{//右边
			eRange = RhythmBallRange.Right;           //{wrong,miss}
			if (range <= m_pointTotalRange.y)
			{//范围内，包含miss
				eRange = RhythmBallRange.Range;
			}
		}

		return eRange;
	}

	/// <summary>
	/// 模糊判断球的范围检查
	/// </summary>
	/// <param name="fBeatOffset">检查偏移量</param>
	/// <param name="nDeltaFuzzy">容错偏差量</param>
	/// <returns>检查结果是否正确</returns>
	public bool IsBallInRange_FuzzyCheck(float fBeatOffset, int nDeltaFuzzy)
	{
		RhythmBallRange iCheckResult = CheckBallInRange(fBeatOffset);

		//在ball内，肯定是ok的
		if (iCheckResult == RhythmBallRange.Range)
			return true;

		//左侧判断增值右侧是否满足
		if (iCheckResult == RhythmBallRange.Left)
		{
			// For example, with fuzz 10 and a left width of 100, -105 is Left, but -95 is in
			// Range, so the check passes.
			return (RhythmBallRange.Range == CheckBallInRange(fBeatOffset + nDeltaFuzzy)) ? true : false;
		}

		//右侧判断减值左侧是否满足
		if (iCheckResult == RhythmBallRange.Right)
		{
			return (RhythmBallRange.Range == CheckBallInRange(fBeatOffset - nDeltaFuzzy)) ? true : false;
		}

		return false;
	}

	//计算值的等级
	public BeatResultRank CalcResultRank(float range)
	{
		BeatResultRank enumRank = BeatResultRank.Miss;

		// Relies on the enumerator giving entries from Bad to Perfect, the order they were added.
		// Since the ranges shrink, the last rank that still holds the offset wins, and the first
		// failure ends the walk. An offset inside Cool but not Perfect gives Cool; one outside Bad
		// stays Miss.
		Dictionary<BeatResultRank, Vector2>.Enumerator iter = m_dicPointRange.GetEnumerator();
		while (iter.MoveNext())
		{
			bool bInRange = false;
			if (range < 0)
			{//左边
				if (Mathf.Abs(range) <= iter.Current.Value.x)
				{//在范围内
					bInRange = true;
				}
			}
			else
			{//右边
				if (range <= iter.Current.Value.y)
				{//范围内，包含miss
					bInRange = true;
				}
			}

			if (bInRange)
			{
				enumRank = iter.Current.Key;
			}
			else
			{
				break;
			}
		}

		return enumRank;
	}

	/// <summary>
	/// 模糊判断计算结果，参考节奏点感受
	/// </summary>
	/// <param name="range">计算点偏移量</param>
	/// <param name="nDeltaFuzzy">容错偏差量</param>
	/// <returns>最大值解析</returns>
	public BeatResultRank CalcResultRank_Fuzzy(float range, int nDeltaFuzzy)
	{
		//先取计算的数值结果
		BeatResultRank enumRank = CalcResultRank(range);
		if (0 == nDeltaFuzzy)
			return enumRank;

		//再取增减后的结果
		BeatResultRank enumRank1 = CalcResultRank(range - nDeltaFuzzy);
		BeatResultRank enumRank2 = CalcResultRank(range + nDeltaFuzzy);

		//比较增减，哪个比较容易，取那个
		enumRank = (BeatResultRank)Mathf.Max((int)enumRank, (int)enumRank1, (int)enumRank2);

		return enumRank;
	}

	public BeatResultRank CalcResultRankByPercent(float dragLength, float totalLength)
	{
		BeatResultRank enumRank = BeatResultRank.Miss;

		// For example, 92 over 100 gives 0.92, which is Cool; below 0.80 is Miss. A zero total
		// gives infinity, which ranks Perfect, or NaN, which fails every test and stays Miss.
		float percent = dragLength / totalLength;
		if (percent >= (1.0f * 0.95f))
		{
			enumRank = BeatResultRank.Perfect;
		}
		else if (percent >= (1.0f * 0.90f))
		{
			enumRank = BeatResultRank.Cool;
		}
		else if (percent >= (1.0f * 0.85f))
		{
			enumRank = BeatResultRank.Good;
		}
        else if ( percent >= ( 1.0f * 0.80f ) )
        {
            enumRank = BeatResultRank.Bad;
        }

        return enumRank;
	}
}
