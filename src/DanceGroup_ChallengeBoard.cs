using LoveDance.Client.Data.Tips;
using UnityEngine;

/// <summary>
/// The board over the challenge info: which stage is shown.
/// </summary>
public class DanceGroup_ChallengeBoard : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LabelStorey;

	private int m_nStoreyIndex = 0;

	public int StoreyIndex
	{
		get { return m_nStoreyIndex; }
	}

	public void InitBoard(int storeyIndex)
	{
		m_nStoreyIndex = storeyIndex;
		m_LabelStorey.text = SystemTips.GetTipsContent("Challenge_Storey", string.Empty, storeyIndex.ToString());
	}
}
