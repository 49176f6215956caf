/*
 * Holds one studio participant's role, seat and status fields plus a slot-to-item map of worn
 * clothing, and exposes the studio style component of the bound scene player once one is attached.
 * SetCloths rebuilds the map from scratch on each call, so callers pass the whole outfit every
 * time.
 */
using System.Collections.Generic;
using LoveDance.Client.Common;

public class StudioPlayerInfo{
	public uint m_nRoleId;
	public string m_strRoleName = string.Empty;
	public byte m_Position;
	public bool m_bHost;
	public byte m_State;
	public bool m_bIsVip;
	public ushort m_VipLevel;
	
	public StudioPlayerType m_PlayerType;
	public Dictionary<ItemCloth_Type, string> m_Cloths = new Dictionary<ItemCloth_Type, string>();
	
	public PlayerBase m_Player = null;
	/// <summary>
	/// Returns null while m_Player is unset; otherwise returns the GetComponent result, which is
	/// null if the player object has no such component.
	/// </summary>
	public PlayerStudioStyle CurrentStudioStyle{
		get{
			if(m_Player != null)
				return m_Player.GetComponent<PlayerStudioStyle>();
			return null;
		}
	}
	
	public void SetCloths(string face, string hair, string cloth,
		string gloves,string headwear, string righthand, 
		string leftHand,string shoes,string shoulders, 
		string suit, string leg)
	{
		// The map is cleared first so that slots left out of this call do not keep items from an
		// earlier outfit, and so Add never meets a duplicate key. Null or empty arguments leave
		// their slot absent rather than mapped to an empty string.
		m_Cloths.Clear();
		if(!string.IsNullOrEmpty(face))
			m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Face,face);
		if(!string.IsNullOrEmpty(hair))
			m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Hair,hair);
		if(!string.IsNullOrEmpty(cloth))
			m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Body,cloth);
		if(!string.IsNullOrEmpty(gloves))
			m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Gloves,gloves);
		if(!string.IsNullOrEmpty(headwear))
			m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Cap,headwear);
		if(!string.IsNullOrEmpty(righthand))
			m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_RightHand,righthand);
		if(!string.IsNullOrEmpty(leftHand))
			m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_LeftHand,leftHand);
		if(!string.IsNullOrEmpty(shoes))
			m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Feet,shoes);
		if(!string.IsNullOrEmpty(shoulders))
			m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Shoulders,shoulders);
		if(!string.IsNullOrEmpty(suit))
			m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Suit,suit);
		if(!string.IsNullOrEmpty(leg))
			m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Leg,leg);
	}
}
