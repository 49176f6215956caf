/*
 * Runs a drum rhythm game: timeline events spawn drum balls and round bars from pools. They go
 * under a parent object whose x position is set each frame from the match time. Drum presses are
 * judged against the oldest ball on screen. Results go to the match, sound, effects and combo
 * display. Balls and bars sit in FIFO queues in spawn order, so the head of each queue is the one
 * that gets checked and removed. Multi-colour balls are matched by OR-combining the distinct drum
 * types pressed within a short real-time window, and touch fingers are tracked in a fixed set of
 * slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RainbowAnimation : MonoBehaviour 
{
	[SerializeField] private Camera m_Opeartor;
    [SerializeField] private Camera cameraUI;
	[SerializeField] private Camera m_Effect;
	[SerializeField] private RainbowMatch m_Match;
	[SerializeField] private RainbowSound m_Sound;

	[SerializeField] private Animation m_RoundReadyAni;
	[SerializeField] private Animation m_RoundGoAni;
	[SerializeField] private CShowTimeFx m_ShowTimeFx;

	/// <summary>
	/// Indexed through m_BeatTypeDic (Red 0, Yellow 1, Blue 2, RY 3, RB 4, YB 5, RYB 6), so the
	/// array must hold the prefabs in that order.
	/// </summary>
	[SerializeField] private GameObject[] m_BallPreb;
	[SerializeField] private GameObject m_RoundBarPrefab;

	[SerializeField] private GameObject m_BallCaptain;
	[SerializeField] private Transform m_BeginPos;
	[SerializeField] private Transform m_BallCache;
	[SerializeField] private Transform m_CheckEdgeRight;
	[SerializeField] private Transform m_CheckPos;

	[SerializeField] private RhythmCombo m_comboRhythm;
	/// <summary>
	/// Indexed by the rank's integer value minus one; ranks at or below Miss never reach this
	/// array.
	/// </summary>
	[SerializeField] private GameObject[] m_arrRankPrefab;
	[SerializeField] private Transform m_RankParent;

    [SerializeField] private RainbowEffect m_RainbowEffect;
    [SerializeField] private UIPanel m_OperatorPanel;

    [SerializeField] private GameObject m_clickEffectPrefab;
    [SerializeField] private GameObject m_ClickEffectParent;
    [SerializeField] private GameObject m_EffectFrame;
    [SerializeField] private GameObject m_EffectBack;

    /// <summary>
    /// Length, in real seconds, of the window in which separate presses are combined into one beat
    /// for a multi-colour ball.
    /// </summary>
    [SerializeField] private float m_ThresholdTime = 0.1f;


	/// <summary>
	/// World units per second of match time; the parent's x is begin x plus this times the current
	/// match time.
	/// </summary>
	private float m_BallSpeed;
	private bool m_bIsInShowTime = false;

	/// <summary>
	/// Starts at 1 and grows by one each time a key ball is judged or missed.
	/// </summary>
	private int mRoundIndex = 1;
	private CRainbowBeatResult mBeatResult = new CRainbowBeatResult();

	/// <summary>
	/// One pool per ball type, created in InitData for every enum value except None and Max.
	/// </summary>
	private Dictionary<RainbowBallType, Queue<RainbowDrumBall>> m_dicBallStorage = new Dictionary<RainbowBallType, Queue<RainbowDrumBall>>();
	/// <summary>
	/// Balls on screen in spawn order; only the head is ever judged or removed.
	/// </summary>
	private Queue<RainbowDrumBall> m_QueueUsingBalls = new Queue<RainbowDrumBall>();

	private Queue<GameObject> mUnuseRoundBar = new Queue<GameObject>();
	private Queue<GameObject> mUsingRoundBar = new Queue<GameObject>();

    /// <summary>
    /// Distinct beat types pressed in the current combining window; cleared when the window expires
    /// or a beat is judged.
    /// </summary>
    private List<RainbowBeatType> m_ListBeatType = new List<RainbowBeatType>();
    /// <summary>
    /// Grows with every ball placed, so each one gets a slightly larger local z than the one before
    /// it.
    /// </summary>
    private int mBallDepth = 1;

    /// <summary>
    /// Zero means no combining window is open; otherwise holds the real time of the first press in
    /// the window.
    /// </summary>
    private float mLastBeatTime = 0;


	#region const member
	/// <summary>
	/// Filled in Start, after InitData; until then GetBallIndex returns -1 for every type.
	/// </summary>
	private Dictionary<RainbowBallType, int> m_BeatTypeDic = new Dictionary<RainbowBallType, int>();
	#endregion

	private Dictionary<BeatResultRank, Queue<RhythmRankFx>> m_dicRankStorage = new Dictionary<BeatResultRank, Queue<RhythmRankFx>>();


    /// <summary>
    /// Keys run from 0 to OperatorFingerMax - 1; the lookup loops below rely on every key being
    /// present.
    /// </summary>
    private Dictionary<int, RainbowFingerInfo> m_dicFingerInfo = new Dictionary<int, RainbowFingerInfo>();


	public float BallSpeed
	{
		set
		{
			m_BallSpeed = value;
		}
	}

	public RainbowMatch Match { get { return m_Match; } }



	void Start()
	{
		InitData();

		m_BeatTypeDic.Add(RainbowBallType.Red, 0);
		m_BeatTypeDic.Add(RainbowBallType.Yellow, 1);
		m_BeatTypeDic.Add(RainbowBallType.Blue, 2);
		m_BeatTypeDic.Add(RainbowBallType.RY, 3);
		m_BeatTypeDic.Add(RainbowBallType.RB, 4);
		m_BeatTypeDic.Add(RainbowBallType.YB, 5);
		m_BeatTypeDic.Add(RainbowBallType.RYB, 6);
	}
	private int GetBallIndex(RainbowBallType ballType)
	{
		if (m_BeatTypeDic.ContainsKey(ballType))
		{
			return m_BeatTypeDic[ballType];
		}

		return -1;
	}

	#region Init
	private void InitData()
	{
		foreach (RainbowBallType value in Enum.GetValues(typeof(RainbowBallType)))
		{
			if (RainbowBallType.None != value && RainbowBallType.Max != value)
			{
				m_dicBallStorage.Add(value, new Queue<RainbowDrumBall>());
			}
		}


		for (BeatResultRank eLoop = BeatResultRank.Miss; eLoop < BeatResultRank.MAX; eLoop++)
		{
			m_dicRankStorage.Add(eLoop, new Queue<RhythmRankFx>());
		}

        _InitData_FingerInfo();
	}

    private void _InitData_FingerInfo()
    {
        for (int nLoop = 0; nLoop < CRainbowMode.OperatorFingerMax; nLoop++)
        {
            m_dicFingerInfo.Add(nLoop, new RainbowFingerInfo(this));
        }
    }

    /// <summary>
    /// Returns the slot already holding this touch id, or null if no slot is tracking it.
    /// </summary>
    private RainbowFingerInfo GetFingerInfo_Touching(int nTouchID)
    {
        for (int nLoop = 0; nLoop < CRainbowMode.OperatorFingerMax; nLoop++)
        { 
            if(m_dicFingerInfo[nLoop].IsTouching()
                && m_dicFingerInfo[nLoop].m_nTouchID == nTouchID)
            {
                return m_dicFingerInfo[nLoop];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first slot not currently touching, or null when every slot is busy.
    /// </summary>
    private RainbowFingerInfo GetFingerInfo_Free()
    {
        for (int nLoop = 0; nLoop < CRainbowMode.OperatorFingerMax; nLoop++)
        {
            if (!m_dicFingerInfo[nLoop].IsTouching())
            {
                return m_dicFingerInfo[nLoop];
            }
        }

        return null;
    }

    private void ClearFingerInfo()
    {
        for (int nLoop = 0; nLoop < CRainbowMode.OperatorFingerMax; nLoop++)
        {
            m_dicFingerInfo[nLoop].ClearData();
        }
    }
	#endregion

	#region Update
	/// <summary>
	/// Called from outside rather than by Unity. The parent is placed at an absolute x: with begin
	/// x -5, speed 2 and match time 3 it sits at 1, and all pooled children move with it. A
	/// combining window opened at 10.00 with a 0.1 threshold is discarded once real time passes
	/// 10.10.
	/// </summary>
	public void OnUpdate()
	{
		Vector3 ballPos = m_BallCaptain.transform.position;
		ballPos.x = m_BeginPos.position.x + m_BallSpeed * m_Match.CurrentTime;

		m_BallCaptain.transform.position = ballPos;
	
		CheckExceed();


        if (!Mathf.Approximately(mLastBeatTime, 0) && (mLastBeatTime + m_ThresholdTime) < Time.realtimeSinceStartup)
        {
            mLastBeatTime = 0;
            m_ListBeatType.Clear();
        }

	}

	/// <summary>
	/// Removes at most one bar and one ball per call. A ball that passes the right edge unjudged is
	/// scored as a miss, using its offset from the check position.
	/// </summary>
	private void CheckExceed()
	{
		GameObject leadBar = CurrentLeadRoundBar();
		if(null != leadBar)
		{
			if (leadBar.transform.position.x > m_CheckEdgeRight.position.x)
			{
				mUsingRoundBar.Dequeue();
				RecycleRoundBar(leadBar);
			}
		}

		RainbowDrumBall leadBall = CurrentLeadBall();
		if (null != leadBall)
		{
			if (leadBall.transform.position.x > m_CheckEdgeRight.position.x)
			{
                float checkOffset = leadBall.transform.position.x - m_CheckPos.position.x;
				HandleBeat(false, checkOffset);
			}
		}
	}

	#region miss
	/// <summary>
	/// Always dequeues the head ball, so callers must make sure the queue is not empty. The key
	/// flag and type are read before recycling, because recycling resets IsKeyBall. The combining
	/// window is cleared so the next press starts fresh. A key ball closes the round: its mark is
	/// reported, the round index advances and a new round starts.
	/// </summary>
	private void HandleBeat(bool isValid, float checkOffset)
	{
		RainbowDrumBall ball = m_QueueUsingBalls.Dequeue();
		bool isKeyBall = ball.IsKeyBall;
		RainbowBallType ballType = ball.BallType;
		RecycleDrumBall(ball);

		if(isValid)
		{
			mBeatResult.AddBeatCheck(checkOffset);
            m_RainbowEffect.OnBeatSuc(ballType);
		}
		else
		{
		    mBeatResult.AddBeatMiss();
		}

		mLastBeatTime = 0;
		m_ListBeatType.Clear();


		m_Match.HandleBeatMark(mRoundIndex, mBeatResult.LatestBeatMark, mBeatResult.ComboCount);
		if (isKeyBall)
		{
			m_Match.HandleRoundMark(mRoundIndex, mBeatResult.LatestRoundMark, mBeatResult.LatestBeatRank, mBeatResult.LatestRoundRank);

			mRoundIndex++;
			mBeatResult.StartNewRound();
		}

        OnBeatResult((BeatResultRank)mBeatResult.LatestBeatRank.Value);
        // SendMessage reaches every component on this GameObject, including OnBeatCombo below,
        // which updates the combo display.
        SendMessage("OnBeatCombo", mBeatResult.ComboCount.Value, SendMessageOptions.DontRequireReceiver);

	    m_RainbowEffect.OnComboCount(mBeatResult.ComboCount.Value);

		m_Sound.OnBeatResult((BeatResultRank)mBeatResult.LatestBeatRank.Value, ballType);
	}
		
	private void OnBeatResult(BeatResultRank rank)
	{
		StartCoroutine(PlayRankFx(rank));
	}
    private void OnBeatCombo(int comboCount)
    {
        m_comboRhythm.ComboCount = mBeatResult.ComboCount.Value;
    }

	/// <summary>
	/// Shows a pooled rank effect at the rank parent. After the effect's Duration it hides the
	/// effect and puts it back into the queue for that rank. Ranks that GetResultRank rejects, such
	/// as Miss, play nothing.
	/// </summary>
	IEnumerator PlayRankFx(BeatResultRank rank)
	{
		RhythmRankFx rankFx = GetResultRank(rank);
		if(null != rankFx)
		{
			Vector3 vecPos = m_RankParent.transform.position;
			rankFx.PlayInPostion(vecPos);

			yield return new WaitForSeconds(rankFx.Duration);
			rankFx.Stop();
			ReleaseRanks(rankFx);
			m_dicRankStorage[rank].Enqueue(rankFx);
		}
	}

	void ReleaseRanks(RhythmRankFx rankFx)
	{
		if(null == rankFx)
		{
			return;
		}

		rankFx.gameObject.SetActive(false);
	}

	RhythmRankFx GetResultRank(BeatResultRank resultRank)
	{
		// Only ranks strictly between Miss and MAX have an effect, so anything else returns null.
		if (BeatResultRank.Miss >= resultRank || BeatResultRank.MAX <= resultRank)
		{
			return null;
		}

		RhythmRankFx rankFx = null;
		if (m_dicRankStorage[resultRank].Count > 0)
		{
			rankFx = m_dicRankStorage[resultRank].Dequeue();
			rankFx.gameObject.SetActive(true);
		}
		else
		{
			rankFx = CreateResultRank(resultRank);
		}

		return rankFx;
	}

	RhythmRankFx CreateResultRank(BeatResultRank resultRank)
	{
		if (BeatResultRank.Miss >= resultRank || BeatResultRank.MAX <= resultRank)
		{
			return null;
		}

		GameObject fxPrefab = m_arrRankPrefab[(int)resultRank - 1];

		GameObject newFx = (GameObject)GameObject.Instantiate(fxPrefab);
		if (null == newFx)
		{
			return null;
		}
		newFx.transform.parent = m_RankParent.transform;
		newFx.layer = 31;
		newFx.transform.localScale = Vector3.one;
		newFx.transform.localPosition = Vector3.zero;

		RhythmRankFx rankFx = newFx.GetComponent<RhythmRankFx>();
		return rankFx;
	}
	#endregion
	#endregion


	#region Match handle


	/// <summary>
	/// The check distance is the gap between the right edge and the check position (edge x 4, check
	/// x 1 gives 3) and is passed to InitResult. The round index is reset to 1 for the new match.
	/// </summary>
	void OnMatchPrepare(bool isDancer)
	{
		float checkDis = Mathf.Abs(m_CheckEdgeRight.position.x - m_CheckPos.position.x);
		mBeatResult.InitResult(checkDis);


		m_EffectFrame.SetActive(isDancer);
        mRoundIndex = 1;
	}

	/// <summary>
	/// Forwards the event to each of the four player positions 0 to 3 that has a player, and skips
	/// empty seats.
	/// </summary>
	void OnMatchBegin()
	{
		for (int i = 0; i < 4; i++)
		{
			PlayerBase pb = RoomData.GetRoomPlayerByPos(i);
			if (null != pb)
			{
				pb.gameObject.SendMessage("OnMatchBegin", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnStartCountDown(TimeLineElement tle)
	{
		// Parameter 0 holds the countdown stage as a number. Go hides the Ready animation before
		// playing its own.
		MatchCountDown type = (MatchCountDown)(int)tle.GetParamByIndex(0);
		if (type == MatchCountDown.Ready)
		{
			m_RoundReadyAni.gameObject.SetActive(true);
			m_RoundReadyAni.Play();
		}
		else if (type == MatchCountDown.Go)
		{
			m_RoundReadyAni.gameObject.SetActive(false);

			m_RoundGoAni.gameObject.SetActive(true);
			m_RoundGoAni.Play();
		}
	}


	void OnPrepareDance(TimeLineElement tle)
	{
		for (int i = 0; i < 4; i++)
		{
			PlayerBase pb = RoomData.GetRoomPlayerByPos(i);
			if (null != pb)
			{
				pb.gameObject.SendMessage("OnPrepareDance", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnStartDance(TimeLineElement tle)
	{
		for (int i = 0; i < 4; i++)
		{
			PlayerBase pb = RoomData.GetRoomPlayerByPos(i);
			if (null != pb)
			{
				pb.gameObject.SendMessage("OnStartDance", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	

	void OnPlayAnimation(TimeLineElement tle)
	{
		for (int i = 0; i < 4; i++)
		{
			PlayerBase pb = RoomData.GetRoomPlayerByPos(i);
			if (null != pb)
			{
				pb.gameObject.SendMessage("OnPlayAnimation", tle, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnBlendAnimation(TimeLineElement tle)
	{
		for (int i = 0; i < 4; i++)
		{
			PlayerBase pb = RoomData.GetRoomPlayerByPos(i);
			if (null != pb)
			{
				pb.gameObject.SendMessage("OnBlendAnimation", tle, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnRemoveAnimation(TimeLineElement tle)
	{
		for (int i = 0; i < 4; i++)
		{
			PlayerBase pb = RoomData.GetRoomPlayerByPos(i);
			if (null != pb)
			{
				pb.gameObject.SendMessage("OnRemoveAnimation", tle, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	//ShowTime
	void OnShowTimeBegin(TimeLineElement tle)
	{
		// Blocks the hide/show UI handlers while it is set. Players get a neutral rank action, the
		// operator cameras and effects are hidden, and all finger slots are freed.
		m_bIsInShowTime = true;
		for (int i = 0; i < 4; i++)
		{
			PlayerBase pb = RoomData.GetRoomPlayerByPos(i);
			if (null != pb)
			{
				pb.gameObject.SendMessage("OnRankAction", BeatResultRank.None, SendMessageOptions.DontRequireReceiver);
			}
		}

		//playfx
		if (null != m_ShowTimeFx)
		{
			m_ShowTimeFx.Play();	
		}

		ShowOperatorCamera(false);

		m_EffectFrame.SetActive(false);
        m_RainbowEffect.HideAll();

        ClearFingerInfo();

        CSceneBehaviour.Current.SendMessage("OnBeginShowTime");
	}
	/// <summary>
	/// The operator view is restored only if the match is still open and the local player is a
	/// dancer.
	/// </summary>
	void OnShowTimeEnd(TimeLineElement tle)
	{
		m_bIsInShowTime = false;

	    if (m_Match.MatchOpen && m_Match.IsDancer)
	    {
	        ShowOperatorCamera(true);
	        m_EffectFrame.SetActive(true);
	    }

        CSceneBehaviour.Current.SendMessage("OnEndShowTime");
	}

	void OnRoundBar(TimeLineElement tle)
	{
		GameObject roundBar = ObtainRoundBar();
		// A bar whose event fires late is pushed forward to where it would already be. With the
		// event at 10.0, now 10.2 and speed 5, it moves +1 along x.
		float fTimeOffset = m_Match.CurrentTime - tle.m_Time;

		if (fTimeOffset > 0)
		{
			Vector3 vecPos = roundBar.transform.position;
			vecPos.x += fTimeOffset * m_BallSpeed;
			roundBar.transform.position = vecPos;
		}

		mUsingRoundBar.Enqueue(roundBar);
	}

	void OnRoundBall(TimeLineElement tle)
	{

		// Parameter 0 is the ball type as an int and parameter 1 is the key-ball flag. A ball that
		// cannot be created is logged and never queued.
		RainbowBallType ballType = (RainbowBallType)(int)tle.GetParamByIndex(0);
		bool isKeyBall = (bool)tle.GetParamByIndex(1);
		RainbowDrumBall ball = GetRainbowBall(ballType);

		if (null != ball)
		{
			ball.IsKeyBall = isKeyBall;
			ball.OnShow();

			m_QueueUsingBalls.Enqueue(ball);
		}
		else
		{
			Debug.LogError("Can  not Find The Ball Prefab : " + ballType);
		}
	}
	#endregion

	#region UIHide
	/// <summary>
	/// Only dancers outside show time hide the effect views; the operator panel fades from 1 to 0.
	/// </summary>
	void OnHideUIBegin(TimeLineElement tle)
	{
		if (!m_bIsInShowTime)
		{
			if (m_Match.IsDancer)
			{
				m_Effect.gameObject.SetActive(false);
			    m_EffectFrame.SetActive(false);
	            m_EffectBack.SetActive(false);

				m_RainbowEffect.HideAll();

				TweenPanel(1, 0);
			}
		}
	}

	/// <summary>
	/// Reverses OnHideUIBegin, but also requires the match to still be open.
	/// </summary>
	void OnHideUIEnd(TimeLineElement tle)
	{
		if (!m_bIsInShowTime && m_Match.MatchOpen)
		{
				if (m_Match.IsDancer)
				{
					m_Effect.gameObject.SetActive(true);
			        m_EffectFrame.SetActive(true);
			        m_EffectBack.SetActive(true);


					TweenPanel(0, 1);
				}		   
		}
	}

	/// <summary>
	/// iTween interpolates from-to over 0.5 seconds and calls OnUpdateAlpha on this object with
	/// each value.
	/// </summary>
	void TweenPanel(float from, float to)
	{
		Hashtable param = new Hashtable();
		param.Add("time", 0.5f);
		param.Add("from", from);
		param.Add("to", to);
		param.Add("onupdatetarget", this.gameObject);
		param.Add("onupdate", "OnUpdateAlpha");
		iTween.ValueTo(this.gameObject, param);
	}

	/// <summary>
	/// The alpha is applied only for dancers; for others the tween runs with no visible effect.
	/// </summary>
	void OnUpdateAlpha(float value)
	{
		if (m_Match.IsDancer)
		m_OperatorPanel.alpha = value;
	}
	#endregion

	#region Ball storage
	/// <summary>
	/// Reuses a pooled ball of this type or creates one. The ball is then parented to the moving
	/// object at begin x with the parent's y and z, and offset in local z by mBallDepth * 0.001
	/// (the third ball gets +0.003).
	/// </summary>
	RainbowDrumBall GetRainbowBall(RainbowBallType ballType)
	{
		if (!IsValid(ballType))
		{
			return null;
		}

		RainbowDrumBall ball = null;
		if (m_dicBallStorage[ballType].Count > 0)
		{
			ball = m_dicBallStorage[ballType].Dequeue();
		}
		else
		{
			ball = CreateRainbowBall(ballType);
			ball.gameObject.layer = 31;
			ball.gameObject.name = ballType.ToString();
		}


	    if (null != ball)
	    {
            ball.gameObject.SetActive(true);

            Vector3 ballPos = m_BallCaptain.transform.position;
            ballPos.x = m_BeginPos.position.x;
            ball.transform.parent = m_BallCaptain.transform;
            ball.transform.position = ballPos;
	        ballPos = ball.transform.localPosition;
	        ballPos.z += mBallDepth*0.001f;
            ball.transform.localPosition = ballPos;
	        mBallDepth++;
	    }

        return ball;
	}

	/// <summary>
	/// Picks the prefab through the type-to-index map, so it returns null if Start has not yet
	/// filled the map.
	/// </summary>
	RainbowDrumBall CreateRainbowBall(RainbowBallType ballType)
	{
		if (!IsValid(ballType))
		{
			return null;
		}

		int nIndex = GetBallIndex(ballType);
		if(nIndex == -1)
		{
			return null;
		}

		GameObject prefab = m_BallPreb[nIndex];
        GameObject bar = GameObject.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation) as GameObject;
		if (null == bar)
		{
			return null;
		}

		bar.transform.parent = m_BallCaptain.transform;
		bar.transform.localScale = Vector3.one;
		bar.transform.localPosition = Vector3.zero;
		bar.name = ballType.ToString();

		RainbowDrumBall ball = bar.GetComponent<RainbowDrumBall>();
		return ball;
	}

	/// <summary>
	/// Relies on enum order: only values strictly between None and Max count as real ball types.
	/// </summary>
	private bool IsValid(RainbowBallType nBallType)
	{
		if (RainbowBallType.Max > nBallType
			&& RainbowBallType.None < nBallType)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Resets the key flag, deactivates the ball and moves it under the cache. A type with no pool
	/// has its GameObject destroyed instead of stored.
	/// </summary>
	void RecycleDrumBall(RainbowDrumBall ball)
	{
		ball.IsKeyBall = false;
		ball.gameObject.SetActive(false);
		
		ball.transform.parent = m_BallCache.transform;

		RainbowBallType ballType = ball.BallType;
		if (m_dicBallStorage.ContainsKey(ballType))
		{
			m_dicBallStorage[ballType].Enqueue(ball);	
		}
		else
		{
			GameObject.Destroy(ball.gameObject);
		}
	}

	void RecycleRoundBar(GameObject roundBar)
	{
		roundBar.transform.parent = m_BallCache.transform;
	    roundBar.transform.localPosition = Vector3.zero;
		roundBar.SetActive(false);
		mUnuseRoundBar.Enqueue(roundBar);
	}

	private GameObject CurrentLeadRoundBar()
	{
		if (mUsingRoundBar.Count > 0)
		{
			return mUsingRoundBar.Peek();
		}

		return null;
	}

	private RainbowDrumBall CurrentLeadBall()
	{
		if (m_QueueUsingBalls.Count > 0)
		{
			return m_QueueUsingBalls.Peek();
		}

		return null;
	}

	/// <summary>
	/// The bar is placed at begin x with z one unit above the parent's z, then kept in the using
	/// queue by the caller.
	/// </summary>
	private GameObject ObtainRoundBar()
	{
		GameObject roundBar = null;
		if (mUnuseRoundBar.Count > 0)
		{
			roundBar = mUnuseRoundBar.Dequeue();
			roundBar.SetActive(true);
		}
		else
		{
			roundBar = (GameObject)GameObject.Instantiate(m_RoundBarPrefab, m_RoundBarPrefab.transform.position, m_RoundBarPrefab.transform.rotation);
			roundBar.layer = 31;
			roundBar.name = "RoundBar";
		}

		Vector3 ballPos = m_BallCaptain.transform.position;
		ballPos.x = m_BeginPos.position.x;
		ballPos.z += 1;
		roundBar.transform.parent = m_BallCaptain.transform;
		roundBar.transform.localScale = Vector3.one;
		roundBar.transform.position = ballPos;

		return roundBar;
	}
	#endregion

	/// <summary>
	/// Toggles the operator and effect cameras together.
	/// </summary>
	private void ShowOperatorCamera(bool show)
	{
		m_Opeartor.gameObject.SetActive(show);
		m_Effect.gameObject.SetActive(show);
	}


    #region Drum Ball

    /// <summary>
    /// The press is first run through the multi-colour combining and judged unless it resolves to
    /// Ignore. Then the first touch that began this frame and is not yet tracked is given to a free
    /// finger slot. The slot receives the touch's index in Input, not its fingerId. With every slot
    /// busy, nothing is tracked.
    /// </summary>
    public void OnDrumDown(RainbowBeatType beatType)
    {
        RainbowBeatType fixedType = FixBeatType(beatType);
        if (RainbowBeatType.Ignore != fixedType)
        {
            CheckBeat(fixedType);
        }

        RainbowFingerInfo m_CurrentFinger = GetFingerInfo_Free();
        if(m_CurrentFinger == null){
            return;
        }
        
        for (int nLoop = 0; nLoop < Input.touchCount; nLoop++)
        {
            Touch nTouch = Input.GetTouch(nLoop);
            if (nTouch.phase == TouchPhase.Began)
            {
                if (null == GetFingerInfo_Touching(nTouch.fingerId))
                {
                    m_CurrentFinger.OnPress(nLoop);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Releases only the first ended touch whose fingerId a slot is tracking, again passing the
    /// Input index.
    /// </summary>
    public void OnDrumUp()
    {
		RainbowFingerInfo m_CurrentFinger = null;
        for (int nLoop = 0; nLoop < Input.touchCount; nLoop++)
        {
            Touch nTouch = Input.GetTouch(nLoop);
            if (nTouch.phase == TouchPhase.Ended)
            {
                m_CurrentFinger = GetFingerInfo_Touching(nTouch.fingerId);
                if (null != m_CurrentFinger)
                {
                    m_CurrentFinger.OnRelease(nLoop);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The effect is created inactive under the click-effect parent; the caller has to activate it.
    /// </summary>
    public GameObject CreateClickEffect()
    {
        GameObject goEffect = (GameObject)GameObject.Instantiate(m_clickEffectPrefab);
        if (null == goEffect)
        {
            return null;
        }
        goEffect.transform.parent = m_ClickEffectParent.transform;
        goEffect.layer = 31;
        goEffect.transform.localScale = Vector3.one;
        goEffect.transform.localPosition = Vector3.zero;
        goEffect.SetActive(false);

        return goEffect;
    }

    public Vector3 ConvertOperatorToUI(Vector3 pos)
    {
        // Treats pos as screen coordinates of the UI camera and returns the matching world point.
        Vector3 uiPos = cameraUI.ScreenToWorldPoint(pos);
        return uiPos;
    }
    #endregion

    #region Beat Handle

    /// <summary>
    /// Presses on single-colour balls, or when no ball is in range, pass through unchanged. For a
    /// multi-colour ball in range, a new press joins the window and the OR of the window is used.
    /// On an RY ball, Red alone gives Red, which does not match, so it becomes Ignore. Yellow
    /// within the threshold gives Red|Yellow and is judged. A repeat of a type already in the
    /// window comes back raw and is judged as a mismatch.
    /// </summary>
    private RainbowBeatType FixBeatType(RainbowBeatType beatType)
    {
        RainbowDrumBall nLeadBall = CurrentLeadBall();

		if (null != nLeadBall)
		{
            if (!IsSingleBeatBall(nLeadBall.BallType))
			{
                float checkOffset = nLeadBall.transform.position.x - m_CheckPos.position.x;
				if (mBeatResult.InCheckRange(checkOffset))
				{
					if (!HasBeat(beatType))
					{
						mLastBeatTime = Time.realtimeSinceStartup;
						m_ListBeatType.Add(beatType);
						beatType = GetBeatTypeFromList();

                        if (!IsBeatValid(nLeadBall.BallType, beatType))
                        {
                            beatType = RainbowBeatType.Ignore;
                        }
					}
				}
			}
		}

        return beatType;
    }

    /// <summary>
    /// Red, Yellow and Blue need one press; every other type goes through combining.
    /// </summary>
    private bool IsSingleBeatBall(RainbowBallType ballType)
    {
        if (RainbowBallType.Red == ballType || RainbowBallType.Yellow == ballType || RainbowBallType.Blue == ballType)
        {
            return true;
        }

        return false;
    }

	/// <summary>
	/// ORs every type in the window together, starting from None.
	/// </summary>
	private RainbowBeatType GetBeatTypeFromList()
	{
		RainbowBeatType beatResult = RainbowBeatType.None;
		foreach (RainbowBeatType type in m_ListBeatType)
		{
			beatResult |= type;
		}

		return beatResult;
	}

    private bool HasBeat(RainbowBeatType beatType)
    {
        foreach (RainbowBeatType type in m_ListBeatType)
        {
            if (beatType == type)
            {
                return true;
            }
        }

        return false;
    }

	/// <summary>
	/// Presses made while the head ball is outside the check range are ignored and not counted as
	/// misses.
	/// </summary>
	private void CheckBeat(RainbowBeatType beatType)
	{
		RainbowDrumBall nLeadBall = CurrentLeadBall();
		if (null != nLeadBall)
		{
			float checkOffset = nLeadBall.transform.position.x - m_CheckPos.position.x;
			if (mBeatResult.InCheckRange(checkOffset))
			{
				bool isValid = IsBeatValid(nLeadBall.BallType, beatType);
				HandleBeat(isValid, checkOffset);

			}
		}
	}

	/// <summary>
	/// Valid only when the beat's numeric value equals the ball type's, so combined beat flags must
	/// share values with the matching ball types.
	/// </summary>
	private bool IsBeatValid(RainbowBallType ballType, RainbowBeatType beatType)
	{
		if (ballType == (RainbowBallType)beatType)
		{
			return true;
		}

		return false;
	}

    #endregion


}
