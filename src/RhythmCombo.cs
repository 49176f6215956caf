using UnityEngine;

/// <summary>
/// Drives the combo counter through a PlayMakerFSM, showing it only once ComboCount reaches
/// m_DisplayerThreshold.
/// </summary>
public class RhythmCombo : MonoBehaviour {

	[SerializeField]
	private PlayMakerFSM m_FSM;

	[SerializeField]
	private CSpriteNumber m_SpriteNumber;

	[SerializeField]
	private int m_DisplayerThreshold = 5;			//超过此值。才开始显示

	private int m_ComboCount = 0;
	public int ComboCount
	{
		set
		{
			m_ComboCount = value;
			SetComboNum(m_ComboCount);
		}
		get
		{
			return m_ComboCount;
		}
	}


	private void SetComboNum(int nCombo)
	{
		// m_bdisplayer makes the in and out events fire once per crossing: with a threshold of 5,
		// going from 4 to 5 sends effectin, and going from 5 to 6 sends count.
		if (nCombo < m_DisplayerThreshold)
		{
			if (m_bdisplayer)
			{
				m_FSM.SendEvent("effectout");
				m_bdisplayer = false;
			}
		}
		else
		{
			if (!m_bdisplayer)
			{
				m_FSM.SendEvent("effectin");
				m_bdisplayer = true;
			}
			else
			{
				m_FSM.SendEvent("count");
			}

			m_SpriteNumber.SetScore(nCombo);
			this.gameObject.SetActive(true);
		}
	}

	private bool m_bdisplayer = false;
}
