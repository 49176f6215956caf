using LoveDance.Client.Network.DanceGroup;
using UnityEngine;

/// <summary>
/// The group's records, newest last; a record that arrives while shown is added to them.
/// </summary>
public class MyDanceGroupUI_Record : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;

	[SerializeField]
	private UILabel m_LabelRecords;

	public void GetRecord()
	{
		m_Control.RequestDanceGroupGetRecords();
	}

	public void InitRecord(bool bAdd, DanceGroupRecordInfo info)
	{
		if (bAdd && info != null && !MyDanceGroupData.m_RecordList.Contains(info))
		{
			MyDanceGroupData.m_RecordList.Add(info);
		}
		System.Text.StringBuilder text = new System.Text.StringBuilder();
		foreach (DanceGroupRecordInfo record in MyDanceGroupData.m_RecordList)
		{
			text.Append(record.m_strRecord).Append("\n");
		}
		m_LabelRecords.text = text.ToString();
	}
}
