/*
 * Maps each unlockable game feature to the sprite name of its icon through a lazily created
 * singleton. Init must fill the table before lookups return names. For a feature with no entry,
 * GetFunIconSpriteName logs and returns an empty string.
 */
using System.Collections.Generic;
using UnityEngine;

public class FunIconHelper
{
	/// <summary>
	/// Callers also use these values as numeric ids by casting ints, so 1 is ACTIVITY and 2 is
	/// WELFARE. NONE and MAX get no sprite name in Init.
	/// </summary>
	public enum UnlockGameFun
	{
		NONE,
		ACTIVITY,
		WELFARE,
		LUCK_DRAW,
		VIP,
		PHOTO_STUDIO,
		MAGIC_BOOK,
		AMUSEMENT_HALL,
		SPECIAL_MALL,
		DANCE_GROUP_HALL,
		MAX
	}

	private static FunIconHelper m_this;

	private Dictionary<FunIconHelper.UnlockGameFun, string> m_DicKey2Atlas = new Dictionary<FunIconHelper.UnlockGameFun, string>();

	public static FunIconHelper Instance
	{
		get
		{
			if (FunIconHelper.m_this == null)
			{
				FunIconHelper.m_this = new FunIconHelper();
			}
			return FunIconHelper.m_this;
		}
	}

	/// <summary>
	/// Uses the indexer rather than Add, so calling Init again (the level-up window does so on
	/// every show) overwrites the same keys instead of throwing on duplicates.
	/// </summary>
	public void Init()
	{
		this.m_DicKey2Atlas[FunIconHelper.UnlockGameFun.ACTIVITY] = "lwhuodong";
		this.m_DicKey2Atlas[FunIconHelper.UnlockGameFun.WELFARE] = "lianwufuli";
		this.m_DicKey2Atlas[FunIconHelper.UnlockGameFun.LUCK_DRAW] = "sjdt_xinyunmofa";
		this.m_DicKey2Atlas[FunIconHelper.UnlockGameFun.VIP] = "VIP";
		this.m_DicKey2Atlas[FunIconHelper.UnlockGameFun.PHOTO_STUDIO] = "huodong";
		this.m_DicKey2Atlas[FunIconHelper.UnlockGameFun.MAGIC_BOOK] = "guangchang";
		this.m_DicKey2Atlas[FunIconHelper.UnlockGameFun.AMUSEMENT_HALL] = "sj_shikong";
		this.m_DicKey2Atlas[FunIconHelper.UnlockGameFun.SPECIAL_MALL] = "sj_heishi";
		this.m_DicKey2Atlas[FunIconHelper.UnlockGameFun.DANCE_GROUP_HALL] = "wutuan";
	}

	public string GetFunIconSpriteName(FunIconHelper.UnlockGameFun eFun)
	{
		if (!this.m_DicKey2Atlas.ContainsKey(eFun))
		{
			Debug.Log("[Info] Fun Icon InfoList No Key = " + eFun);
			return string.Empty;
		}
		return this.m_DicKey2Atlas[eFun];
	}
}
