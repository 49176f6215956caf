using LoveDance.Client.Network;
using UnityEngine;

/// <summary>
/// The heart-beat part of a match: when the dance ends the dancers choose partners (select time,
/// the select items over the dancers); when the server closes the choice the mutual teams are
/// shown (show winner) until the next match.
/// </summary>
public class CHeartBeatMatch : NetMonoBehaviour
{
	[SerializeField]
	private HeartBeatSelectControl m_SelectControl;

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

	void Awake()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndToSelectPartner, OnEndToSelectPartner);
	}

	void OnMatchPrepare(bool isDancer)
	{
		m_bSelectTime = false;
		m_bShowWinner = false;
	}

	void OnMatchEnd(TimeLineElement tle)
	{
		m_bSelectTime = true;
		m_SelectControl.InitSelectItem();
		m_SelectControl.ShowSelectItem();
	}

	void OnEndToSelectPartner(GameMsgBase msg)
	{
		m_bSelectTime = false;
		m_bShowWinner = true;
		m_SelectControl.HideSelectItem();
		m_SelectControl.ShowSelectEffect();
	}
}
