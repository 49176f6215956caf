using LoveDance.Client.Common;

public class COsuStageInfo
{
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
}
