/*
 * Judges one rhythm ball from touch input. DoOperator routes Down, Release and Drag events by
 * finger ID. An accepted Down records the finger in m_dicBeatInfo and binds it to a free slot in
 * m_arrBallInfo when its offset is in range; Drag and Release are handled only for fingers already
 * recorded. Results leave through SendCallBack_OperatorOver, which ranks them with CalcResultRank,
 * scores them from m_arrListScore and passes them to callBackOperatorOver. Subclasses set flags,
 * slot count and scores in the hooks that InitData calls, and override ranking and miss checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;

public abstract class CRhythmOperator
{
	//球
	protected RhythmBall m_RhythmBall;
	/// <summary>
	/// Added to offsets at Release and used by subclasses as the ball's length. InitData sets it
	/// back to 0, so SetBallWidth must run after any InitData.
	/// </summary>
	protected float m_fBallWidth = 0.0f;

	//节奏点数据
	protected ArrayList m_arrBallInfo = new ArrayList();
	/// <summary>
	/// Holds the latest beat info per finger ID. Every accepted Down adds an entry, even one that
	/// binds no slot, and a matched Release or Drag replaces it. OnBeatDown keeps its size no
	/// larger than the slot count.
	/// </summary>
	protected Dictionary<int, CRhythmBeatInfo> m_dicBeatInfo = new Dictionary<int, CRhythmBeatInfo>();
	protected bool m_bOperatorValid = true; //当节奏点数据符合要求时为true
	protected bool m_bKillWhenBeatDown = true; //默认消去球
	protected bool m_bMustDrag = false;     //该节奏点是否必须执行Drag
	protected bool m_bMustCheckDirectionDown = false;     //该节奏点是否必须检查DOWN之后的手指方向
	protected bool m_bSendResultAtBeatDown = false;     //该节奏点是否严格在操作Down的时候发送结果
	/// <summary>
	/// Tolerance in offset units, added or subtracted before range and rank checks; 0 means exact.
	/// </summary>
	protected int m_nDeltaFuzzy = 0;     //该节奏模糊量

	//分数rank
	protected ArrayList m_arrListScore = new ArrayList();
	protected int m_nBonus = 10;

	//按下的总次数
	protected int m_BeatCount = 0;

	//可能会用到的数据
	protected Vector2 m_FingerBeginPos = Vector2.zero;
	protected List<Vector2> m_DrawListPos = new List<Vector2>();
	protected BeatResultRank m_BeatResultRank = BeatResultRank.Miss;

	//Perfect类型的球是否在BeatDown的时候直接计算结果
	protected bool m_bCalcResultAtBeatDown = false;

	//是否忽略手指检查,不需要检查手指点击的位置,暂时用于打地鼠。
	protected bool m_bIngoreFingerCheck = false;

	public CRhythmOperator(RhythmBall ball)
	{
		m_RhythmBall = ball;
		// The virtual hooks run here, before any subclass constructor body.
		InitData();
	}

	public void InitData()
	{
		m_arrBallInfo.Clear();
		m_dicBeatInfo.Clear();
		m_fBallWidth = 0.0f;
		m_bOperatorValid = true;
		m_bMustDrag = false;
		m_bMustCheckDirectionDown = false;
		m_bSendResultAtBeatDown = false;
		m_bKillWhenBeatDown = true;
		m_nBonus = 10;
		m_nDeltaFuzzy = 0;
		m_BeatCount = 0;
		m_FingerBeginPos = Vector2.zero;
		m_DrawListPos.Clear();
		m_BeatResultRank = BeatResultRank.Miss;
		m_bCalcResultAtBeatDown = false;
		m_bIngoreFingerCheck = false;

		// The hooks run after the resets, so their settings win. m_arrListScore is cleared inside
		// _InitArrayListScore, and callBackOperatorOver is left as it was.
		_InitCustom();
		_InitBallInfo();
		_InitScore();
	}

	/// <summary>
	/// 创建Ball的信息
	/// </summary>
	/// <param name="nCount">需要创建Ball信息的数目</param>
	protected void _CreateBallInfoByCount(int nCount)
	{
		for (int i = 0; i < nCount; ++i)
		{
			m_arrBallInfo.Add(new CRhythmBallInfo());
		}
	}

	public void SetBallWidth(float fBallWidth)
	{
		m_fBallWidth = fBallWidth;
	}

	/// <summary>
	/// 处理节奏点操作
	/// </summary>
	/// <param name="opType">BeatDown/BeatUp</param>
	/// <param name="touchInput">操作触发的手指信息</param>
	/// <param name="fTime">操作时的时间点</param>
	/// <param name="fOffset">操作时的检测点距离[-/+]代表左右</param>
	public void DoOperator(RhythmOperatorType opType, Touch touchInput, float fTime, float fOffset, RhythmBall ball)
	{
		CRhythmBeatInfo beatInfo = new CRhythmBeatInfo(touchInput, fTime, fOffset);

		if (opType == RhythmOperatorType.Down)
		{
			// Counted even when the rest of the Down is ignored, which is all that the
			// ignore-finger mode records.
			m_BeatCount++;

			//不忽略手指检查
			if (m_bIngoreFingerCheck == true)
			{
				return;
			}

			//同一个手指被再次使用，会操作这个接口
			if (m_dicBeatInfo.ContainsKey(beatInfo.m_nFingerID) == true)
			{
				return;
			}

			//操作BeatDown
			OnBeatDown(beatInfo, ball);
		}
		else if (opType == RhythmOperatorType.Release)
		{
			//不忽略手指检查
			if (m_bIngoreFingerCheck == true)
			{
				return;
			}

			//重复的手指不处理
			if (m_dicBeatInfo.ContainsKey(beatInfo.m_nFingerID) == false)
			{
				return;
			}

			//操作BeatUp
			OnBeatUp(beatInfo, ball);
		}
		else if (opType == RhythmOperatorType.Drag)
		{
			//不忽略手指检查
			if (m_bIngoreFingerCheck == true)
			{
				return;
			}

			//重复的手指不处理
			if (m_dicBeatInfo.ContainsKey(beatInfo.m_nFingerID) == false)
			{
				return;
			}

			//Drag不区分第一个手指，开始的时候只有含有该手指，Drag才会被调用
			OnDrag(beatInfo, ball);
		}
	}

	private bool IsBallBeatValid(int nFingerID)
	{
		if (nFingerID < 0)
			return false;

		return m_dicBeatInfo.ContainsKey(nFingerID);
	}

	//标记节点Down有效
	void _MarkBall_BeatDownValid(CRhythmBeatInfo beatInfo)
	{
		bool bIsSetFingerID = false;
		// Binds the finger to the first unbound slot, and only if its offset passes the fuzzy
		// range check. At most one slot is bound per Down; an out-of-range Down binds nothing, but
		// its finger stays recorded.
		foreach (CRhythmBallInfo ballInfo in m_arrBallInfo)
		{
			if (!IsBallBeatValid(ballInfo.m_nFingerID))
			{
				if (CRhythmRange.Instance.IsBallInRange_FuzzyCheck(
					beatInfo.m_fBeatOffset, m_nDeltaFuzzy))
				{
					ballInfo.m_nFingerID = beatInfo.m_nFingerID;
					bIsSetFingerID = true;

					m_FingerBeginPos = beatInfo.m_posBeat;
				}
			}

			if (bIsSetFingerID)
				break;
		}
	}

	private bool OnBeatDown(CRhythmBeatInfo beatInfo, RhythmBall ball)
	{
		//超过了球的数量，不做处理
		if (m_dicBeatInfo.Count >= m_arrBallInfo.Count)
			return false;

		//记录手指信息
		m_dicBeatInfo.Add(beatInfo.m_nFingerID, beatInfo);

		//标记修正
		_MarkBall_BeatDownValid(beatInfo);

		//执行之后的操作
		if (_OnAfterBeatDown(beatInfo) == false)
			return false;

		return true;
	}

	//标记节点Up有效
	void _MarkBall_BeatUpValid(CRhythmBeatInfo beatInfo, RhythmBall ball)
	{
		//根据球的位置，修正偏移量
		beatInfo.m_fBeatOffset += m_fBallWidth;

		foreach (CRhythmBallInfo ballInfo in m_arrBallInfo)
		{
			// For this type, each slot is marked by range alone, whichever finger released, and
			// the loop does not stop early.
			if (ball.BallType == RhythmBallType.DoubleLongPress)
			{
				if (CRhythmRange.Instance.IsBallInRange_FuzzyCheck(
					beatInfo.m_fBeatOffset, m_nDeltaFuzzy))
				{
					ballInfo.m_bValidUp = true;
				}

				m_dicBeatInfo[beatInfo.m_nFingerID] = beatInfo;
			}
			else if (ballInfo.m_nFingerID == beatInfo.m_nFingerID)
			{
				// 如果ball还没有被标记为BeatUp有效都才能再标记。
				if (!ballInfo.m_bValidUp)
				{
					// SlideByArc is marked valid without a range test; its path is judged later,
					// in its CalcResultRank.
					if (ball.BallType != RhythmBallType.SlideByArc)
					{
						if (CRhythmRange.Instance.IsBallInRange_FuzzyCheck(
							beatInfo.m_fBeatOffset, m_nDeltaFuzzy))
						{
							ballInfo.m_bValidUp = true;
						}
					}
					else
					{
						ballInfo.m_bValidUp = true;
					}
				}
				m_dicBeatInfo[beatInfo.m_nFingerID] = beatInfo;
				break;
			}
		}
	}

	private bool OnBeatUp(CRhythmBeatInfo beatInfo, RhythmBall ball)
	{
		//只有BeatDown之后才行
		if (GetCount_ValidBall() == 0)
			return false;

		//当节奏点数据不符合要求，只要接受到的象限点有符合要求的BeatUp操作，或者不符合BeatDown操作，那么当前节奏点操作失败
		if (m_bOperatorValid == false && ball.BallType != RhythmBallType.LongPress && ball.BallType != RhythmBallType.DoubleLongPress)
		{
			SendCallBack_OperatorOver(true, false);
			return true;
		}

		//检查是否全部必须检查的DRAG都进行处理了
		if (m_bMustDrag == true && IsAllBallDragged() == false)
		{
			SendCallBack_OperatorOver(true, false);
			return true;
		}

		//检查是不是全部节点都BeatDown了
		if (IsAllBallValid() == false)
		{
			SendCallBack_OperatorOver(true, false);
			return true;
		}

		//标记修正
		_MarkBall_BeatUpValid(beatInfo, ball);

		//执行之后的操作
		if (_OnAfterBeatUp(beatInfo, ball) == false)
			return false;

		return true;
	}

	public virtual bool CheckBallMiss(float fOffset)
	{
		// Only passing the left edge, after the fuzz shifts the offset right, counts as a miss.
		// The return value is always true.
		RhythmBallRange range = CRhythmRange.Instance.CheckBallInRange(fOffset + m_nDeltaFuzzy);
		if (range == RhythmBallRange.Left)
		{
			SendCallBack_OperatorOver(true, false);
		}

		return true;
	}

	//标记节点Drag有效
	void _MarkBall_BeatDragValid(CRhythmBeatInfo beatInfo, RhythmBall ball)
	{
		foreach (CRhythmBallInfo ballInfo in m_arrBallInfo)
		{
			if (ballInfo.m_nFingerID == beatInfo.m_nFingerID)
			{
				ballInfo.m_bValidDrag = true;
				m_dicBeatInfo[beatInfo.m_nFingerID] = beatInfo;
				break;
			}
		}
	}

	private bool OnDrag(CRhythmBeatInfo beatInfo, RhythmBall ball)
	{
		//只有BeatDown之后才行
		if (GetCount_ValidBall() == 0)
		{
			return false;
		}

		//如果是并不是必须的DRAG，则不进行操作了
		if (m_bMustDrag == false)
		{
			m_bOperatorValid = false;
			return false;
		}

		//标记修正
		_MarkBall_BeatDragValid(beatInfo, ball);

		//记录手指滑动距离
		m_DrawListPos.Add(beatInfo.m_posBeat);

		//执行之后的操作
		if (_OnAfterDrag(beatInfo) == false)
			return false;

		return true;
	}

	//直接赋值分数数组
	protected void _InitArrayListScore(int[] arrScore)
	{
		m_arrListScore.Clear();

		// left to right {bad, good, cool, perfect}
		for (int i = 1; i <= 5; ++i)
		{
			if (i <= arrScore.Length)
			{
				m_arrListScore.Add(arrScore[i - 1]);
			}
			else
			{
				Debug.LogError("CRhythmOperator._InitArrayListScore() error: The score index is Out of range.");
				return;
			}
		}
	}

	//根据结果范围获取对应分数
	private int _GetScoreByRank(BeatResultRank resultRank)
	{
		int nScore = 0;

		//消掉Miss结果
		int nRank = (int)resultRank - 1;
		if ((nRank >= 0) && (nRank < (int)m_arrListScore.Count))
		{
			nScore = (int)m_arrListScore[nRank];
		}

		return nScore;
	}

	//获取有效ball的个数
	private int GetCount_ValidBall()
	{
		int nCount = 0;
		foreach (CRhythmBallInfo ballInfo in m_arrBallInfo)
		{
			if (IsBallBeatValid(ballInfo.m_nFingerID))
			{
				++nCount;
			}
		}

		return nCount;
	}

	//检查是否全部正确的Down
	protected bool IsAllBallValid()
	{
		return (GetCount_ValidBall() == m_arrBallInfo.Count);
	}

	protected bool IsAllBallReleased()
	{
		foreach (KeyValuePair<int, CRhythmBeatInfo> kvp in m_dicBeatInfo)
		{
			if (kvp.Value.IsRealesed() == false)
			{
				return false;
			}
		}

		return true;
	}

	protected bool IsAllBallDragged( )
	{
		foreach (KeyValuePair<int, CRhythmBeatInfo> kvp in m_dicBeatInfo)
		{
			if (kvp.Value.IsDragged( ) == false)
			{
				return false;
			}
		}

		return true;
	}

	//参考的是Down几点钟方向
	protected bool CheckDirection_AtDown(float fAngle)
	{
		return ((fAngle >= (180.0f - CRhythmMode.DownDirection_OffsetRadian))
			&& (fAngle <= (180.0f + CRhythmMode.DownDirection_OffsetRadian)));
	}

	//默认的分数，其他操作可以进行覆盖
	protected virtual void _InitScore()
	{
		// left to right {bad, good, cool, perfect}
		int[] arrScore = { 0, 250, 300, 400, 500 };
		_InitArrayListScore( arrScore );
	}

	//默认的节点数据，其他操作可以进行覆盖
	protected virtual void _InitBallInfo()
	{
		_CreateBallInfoByCount(1);
	}

	//需要对每一个操作进行初始化
	//重载该函数已处理增加的操作
	protected virtual void _InitCustom()
	{

	}

	//正确的DOWN操作之后需要执行的操作
	protected virtual bool _OnAfterBeatDown(CRhythmBeatInfo beatInfo)
	{
		// With several slots, the result waits for the Down that binds the last one.
		if (m_bSendResultAtBeatDown == true)   //在BEATDOWN的时候计算结果
		{
			if (IsAllBallValid())
			{
				SendCallBack_OperatorOver(m_bKillWhenBeatDown, true, beatInfo.m_fBeatOffset);
			}
		}

		return true;
	}

	//正确的UP操作之后需要执行的操作
	protected virtual bool _OnAfterBeatUp(CRhythmBeatInfo beatInfo, RhythmBall ball)
	{
		//检查是否全部节点都释放了
		if (IsAllBallReleased() == false)
		{
			return true;
		}

		//当节点数据符合要求时，Drag之后所有节点都合理的话，当前节奏点操作成功
		int nValidUpCount = 0;
		bool bHasInvalidUp = false;
		// A bound slot without a valid Release, or an unbound slot marked valid, fails the beat
		// once. A failed slot is not counted, so the success below cannot follow a failure.
		foreach (CRhythmBallInfo ballInfo in m_arrBallInfo)
		{
			if (IsBallBeatValid(ballInfo.m_nFingerID))
			{
				if (ballInfo.m_bValidUp)
				{
					++nValidUpCount;
				}
				else
				{
					bHasInvalidUp = true;
				}
			}
			else
			{
				if (ballInfo.m_bValidUp)
				{
					bHasInvalidUp = true;
				}
			}

			if (bHasInvalidUp)
			{
				SendCallBack_OperatorOver(true, false);
				break;
			}
		}
		if (nValidUpCount == m_arrBallInfo.Count)
		{
			SendCallBack_OperatorOver(true, true, beatInfo.m_fBeatOffset);
		}

		return true;
	}

	//正确的BeatDrag操作之后需要执行的操作
	protected virtual bool _OnAfterDrag(CRhythmBeatInfo beatInfo)
	{
		if (IsAllBallDragged( ) == false)
			return true;

		return true;
	}

	//参考的是Drag几点钟方向
	protected virtual bool CheckDirection_AtDrag(float fAngle)
	{
		return false;
	}

	/// <summary>
	///  发送回调信息
	/// </summary>
	public delegate void CallBackOperatorOver(CRhythmOverInfo handleBeat);

	//回调
	public CallBackOperatorOver callBackOperatorOver;

	//发送回调
	protected void SendCallBack_OperatorOver(bool bKillBall, bool bBeatValid, float fOffset = 0.0f)
	{
		// With no listener nothing is computed, so subclass state set in CalcResultRank and the
		// m_BeatCount reset are skipped too.
		if (callBackOperatorOver == null)
			return;

		//计算结果
		CRhythmOverInfo overInfo = CalcResultRank(bBeatValid, fOffset);
		overInfo.m_bKillBall = bKillBall;
		// A Miss always removes the ball.
		if (overInfo.m_ResultRank == BeatResultRank.Miss)
		{
			overInfo.m_bKillBall = true;
		}

		overInfo.m_nScore = _GetScoreByRank(overInfo.m_ResultRank);
		overInfo.m_nBonus = m_nBonus;

		//计数清空给批处理类处理
		m_BeatCount = 0;

		callBackOperatorOver(overInfo);
	}

	/// <summary>
	/// 计算操作结果
	/// </summary>
	/// <param name="fOffset">节奏点操作处理的偏移量</param>
	protected virtual CRhythmOverInfo CalcResultRank(bool bBeatValid, float fOffset)
	{
		CRhythmOverInfo overInfo = new CRhythmOverInfo();
		overInfo.m_bBeatValid = bBeatValid;

		// @param nDeltaFuzzy 节奏存取模糊量
		if (bBeatValid == true)
		{
			overInfo.m_ResultRank = CRhythmRange.Instance.CalcResultRank_Fuzzy(fOffset, m_nDeltaFuzzy);
		}
		else
		{
			overInfo.m_ResultRank = BeatResultRank.Miss;
		}

		return overInfo;
	}



	public virtual Vector3 GetShowEffectPos()
	{
		return m_RhythmBall.BeatPos;
	}

	public virtual bool NeedShowEffect()
	{
		return true;
	}
}
