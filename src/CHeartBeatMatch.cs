using LoveDance.Client.Common;
using LoveDance.Client.Network;
using UnityEngine;

/// <summary>
/// The heart-beat match: danced as the traditional (its effects and sounds the heart-beat ones),
/// the heart values of the two teams on the heart mark as the server updates them. When the dance
/// ends the dancers choose partners (select time, the select items over the dancers of the other
/// sex); when the server closes the choice the mutual teams are shown (show winner) until the
/// results.
/// </summary>
public class CHeartBeatMatch : CTranditionalMatch
{
	[SerializeField]
	private HeartBeatSelectControl m_SelectControl;
	[SerializeField]
	private HeartBeatMark m_HeartBeatMark;

	private bool m_bSelectTime;
	private bool m_bShowWinner;

	public bool IsSelectTime
	{
		get { return m_bSelectTime; }
	}

	public bool IsShowWinner
	{
		get { return m_bShowWinner; }
	}

	protected override UIFlag MatchWnd
	{
		get { return UIFlag.UI_HeartBeat; }
	}

	public override void OnAwake()
	{
		base.OnAwake();
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndToSelectPartner, OnEndToSelectPartner);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateHeartBeatMark, OnUpdateHeartBeatMark);
	}

	protected override void OnMatchPrepare(bool isDancer)
	{
		base.OnMatchPrepare(isDancer);
		m_bSelectTime = false;
		m_bShowWinner = false;
	}

	/// <summary>
	/// The heart mark shows from the start (it hides itself when it first runs).
	/// </summary>
	protected override void OnMatchBegin()
	{
		base.OnMatchBegin();
		m_HeartBeatMark.InitHeartBeatMark();
	}

	void OnUpdateHeartBeatMark(GameMsgBase msg)
	{
		m_HeartBeatMark.SetHeartBeatMark();
	}

	protected override void OnMatchEnd(TimeLineElement tle)
	{
		bool open = IsMatchOpen;
		base.OnMatchEnd(tle);
		if (open && IsDancer && !RoomData.HasQuit)
		{
			m_bSelectTime = true;
			m_SelectControl.InitSelectItem();
			m_SelectControl.ShowSelectItem();
		}
	}

	void OnEndToSelectPartner(GameMsgBase msg)
	{
		m_bSelectTime = false;
		m_bShowWinner = true;
		m_SelectControl.HideSelectItem();
		m_SelectControl.ShowSelectEffect();
	}
}
