using LoveDance.Client.Common;

public class CTaiguMatch
{
	/// <summary>
	/// The combo step reached exactly at this combo count (a combo sound plays once a step): 10 is
	/// Lv1, 20 Lv2, 30 Lv3, 50 Lv4 and every hundred Lv5; any other count is None.
	/// </summary>
	public static ContinuousBeatBonus CalcuTaiguComboStep(int comboCount)
	{
		if (comboCount <= 0)
		{
			return ContinuousBeatBonus.None;
		}
		if (comboCount % 100 == 0)
		{
			return ContinuousBeatBonus.Lv5;
		}
		switch (comboCount)
		{
			case 10:
				return ContinuousBeatBonus.Lv1;
			case 20:
				return ContinuousBeatBonus.Lv2;
			case 30:
				return ContinuousBeatBonus.Lv3;
			case 50:
				return ContinuousBeatBonus.Lv4;
		}
		return ContinuousBeatBonus.None;
	}
}
