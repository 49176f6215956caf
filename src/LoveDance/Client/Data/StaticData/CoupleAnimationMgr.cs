using System.Collections.Generic;
using System.IO;

namespace LoveDance.Client.Data.StaticData
{
	/// <summary>
	/// The animations a couple plays together on their cards, in order: res/Data/CoupleAnimation.txt
	/// (columns BoyAni, GirlAni; one row for each step).
	/// </summary>
	public static class CoupleAnimationMgr
	{
		private static readonly List<string> s_BoyAnimations = new List<string>();
		private static readonly List<string> s_GirlAnimations = new List<string>();

		public static void ParseCoupleAnimationData(Stream stream)
		{
			s_BoyAnimations.Clear();
			s_GirlAnimations.Clear();
			using (XQFileStream file = new XQFileStream(stream))
			{
				while (file.ReadRow())
				{
					s_BoyAnimations.Add(file.ReadString("BoyAni"));
					s_GirlAnimations.Add(file.ReadString("GirlAni"));
				}
			}
		}

		/// <summary>
		/// A copy of the boy's or the girl's steps.
		/// </summary>
		public static List<string> GetCoupleAnimation(bool isBoy)
		{
			return new List<string>(isBoy ? s_BoyAnimations : s_GirlAnimations);
		}
	}
}
