/*
 * Routes vehicle boarding and leaving events for four venues, chosen by sceneID 0 to 3, to each
 * venue's player lookups, stores the seat on that venue's per-player info, then updates the scene
 * player's attributes, following and animation. A static map from owner ID to rider list, filled
 * by PlayerOnVehicle and emptied by PlayerOffVehicle, PlayerQuitRoom and QuitRoom, lets the
 * owner's movement animation reach riders and lets an owner's exit unseat every rider. Separate
 * fields remember the local player's own ride for invite checks. PrepareAllVehicleItemList must
 * run before GetVehicleItemListByPage pages the combined vehicle list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network.Wedding;
using LoveDance.Client.Data.Vehicle;
using LoveDance.Client.Network.DanceGroupCeremony;

public class VehicleData
{

	//Cur
	private static uint m_nCurVehicle = 0;
	/// <summary>
	/// Owner of the local player's current vehicle; QuitRoomUnloard compares against it to choose
	/// the owner or rider unload path.
	/// </summary>
	private static uint m_nCurVehicleOwner = 0;
	private static bool m_bIsMyVehicle = false;
	/// <summary>
	/// Holds the venue of the most recent PlayerOnVehicle call (QuitRoom resets it to 0);
	/// SyncVehiclePlayerAnimation and PlayerQuitRoom read it instead of taking a venue argument.
	/// </summary>
	public static ushort m_SceneID = 0;
	/// <summary>
	/// Keyed by owner role ID; each list holds riders in boarding order and includes the owner
	/// itself, because PlayerOnVehicle adds owners too. Lists are not deduplicated, so a repeated
	/// boarding event adds the same role twice.
	/// </summary>
	private static Dictionary<uint, List<uint>> m_DicVehiclePassenger = new Dictionary<uint, List<uint>>();

	//Item
	private static List<uint> m_ListPlayerVehicleItemID = new List<uint>();
	/// <summary>
	/// Owned vehicles come first, then buyable mall vehicles; the type-ID list above holds only the
	/// owned ones and serves as the exclusion filter for mall entries.
	/// </summary>
	private static List<CItemBase> m_ListAllVehicleItem = new List<CItemBase>();

	//PlayerOnVehicle
	public static void PlayerOnVehicle(uint roleID, uint ownerID, uint vehicleID, int vehiclePos, ushort sceneID)
	{
		m_SceneID = sceneID;

		PlayerBase player = null;
        if (sceneID == 0) 
		{
			//婚礼
			player = MyWeddingRoomData.GetWeddingPlayerById(roleID);
			WeddingRoomPlayer pinfo = MyWeddingRoomData.GetWeddingGuestById(roleID);
			if (pinfo != null)
			{
				pinfo.m_nCurVehicleID = vehicleID;
				pinfo.m_nCurVehicleOwnerID = ownerID;
				pinfo.m_nCurVehiclePos = vehiclePos;
			}
		}
        else if (sceneID == 1)
		{
			//乐园
			AmusementPlayer pinfo = AmusementData.GetAmusementGuestById(roleID);
			// In the amusement venue a guest holding an item index or pose animation is ignored:
			// player stays null, so nothing below runs, including AddPassenger.
			if (pinfo != null && pinfo.m_ItemIndex == 0 && pinfo.m_PoseAniID == 0)
			{
				pinfo.m_nCurVehicleID = vehicleID;
				pinfo.m_nCurVehicleOwnerID = ownerID;
				pinfo.m_nCurVehiclePos = vehiclePos;

				player = AmusementData.GetAmusementPlayerById(roleID);
			}
		}
		else if (sceneID == 2)
		{
			//练舞
			player = RoomData.GetRoomPlayerByID(roleID);			
			// Dancers are searched before audience. The scene player lookup is separate, so a role
			// with a scene player but no info record gets no stored seat yet still boards below.
			RoomPlayer pinfo = RoomData.GetPlayerInfoByID(RoleRoomType.Dancer, roleID);
			if (pinfo != null)
			{
				pinfo.m_nCurVehicleID = vehicleID;
				pinfo.m_nCurVehicleOwnerID = ownerID;
				pinfo.m_nCurVehiclePos = vehiclePos;
			}
			else
			{
				pinfo = RoomData.GetPlayerInfoByID(RoleRoomType.Audience, roleID);
				if (pinfo != null)
				{
					pinfo.m_nCurVehicleID = vehicleID;
					pinfo.m_nCurVehicleOwnerID = ownerID;
					pinfo.m_nCurVehiclePos = vehiclePos;
				}
			}
		}
        else if (sceneID == 3) 
		{
			//应援
			player = DanceGroupCeremonyData.GetCeremonyPlayerById(roleID);
			CeremonyPlayerShowInfo pinfo = DanceGroupCeremonyData.GetCeremonyGuestById(roleID);
			if (pinfo != null)
			{
				pinfo.m_nCurVehicleID = vehicleID;
				pinfo.m_nCurVehicleOwnerID = ownerID;
				pinfo.m_nCurVehiclePos = vehiclePos;
			}
		}

        // Everything below needs the rider's scene player; an unknown sceneID leaves player null,
        // so the call only changes m_SceneID.
        if (player != null)
        {
            PlayerBase myPlayer = CommonLogicData.MainPlayer;
            // Local-player fields change only when the rider is the main player; riding someone
            // else's vehicle also switches the amusement UI to one-shot animations and the wedding
            // UI into vehicle mode when those controls exist.
            if (myPlayer != null && myPlayer.RoleAttr != null && myPlayer.RoleAttr.RoleID == roleID)
            {
                m_nCurVehicle = vehicleID;
				m_nCurVehicleOwner = ownerID;
                if (roleID == ownerID)
                {
                    m_bIsMyVehicle = true;
                }
                else
                {
                    m_bIsMyVehicle = false;
                    if (AmusementUI_Control.amusementcontrol != null)
					{
                        AmusementUI_Control.amusementcontrol.ChangeToDeviceUI(BehaviourUIType.OneShotAniUI);
					}

                    if (WeddingRoomUI_Control.weddingroomcontrol != null)
					{
                        WeddingRoomUI_Control.weddingroomcontrol.ChangeVehicleUI(true);
					}
                }
            }

            // Example: owner 7 boards, then role 9 joins owner 7; the map becomes 7 → [7, 9].
            AddPassenger(roleID, ownerID);

			// The owner gets the vehicle model shown; a rider instead follows the owner's scene
			// player, looked up next.
			if (roleID == ownerID)
				OnSelfVehicle(vehicleID, vehiclePos, player);
			else
            {
				PlayerBase ownerPlayer = null;
                if (sceneID == 0) 
				{
                	//婚礼
					ownerPlayer = MyWeddingRoomData.GetWeddingPlayerById(ownerID);
				}
        		else if (sceneID == 1)
				{
					//乐园
					ownerPlayer = AmusementData.GetAmusementPlayerById(ownerID);
				}
				else if (sceneID == 2)
				{
					//练舞
					ownerPlayer = RoomData.GetRoomPlayerByID(ownerID);
				}
				else if (sceneID == 3) 
				{
					//应援
					ownerPlayer = DanceGroupCeremonyData.GetCeremonyPlayerById(ownerID);
				}

				OnOtherVehicle(vehicleID, vehiclePos, ownerID, player, ownerPlayer);
            }
        }
	}

	//PlayerOffVehicle
	public static void PlayerOffVehicle(uint roleID, ushort sceneID, bool checkDic)
	{
		// Stays 0 when no info record is found, so for a nonzero role the rider path runs, and
		// RemovePassenger finds no owner-0 entry unless one exists.
		uint ownerID = 0;
		PlayerBase player = null;
        if (sceneID == 0) 
		{
			//婚礼
			player = MyWeddingRoomData.GetWeddingPlayerById(roleID);
			WeddingRoomPlayer pinfo = MyWeddingRoomData.GetWeddingGuestById(roleID);
			if (pinfo != null)
			{
				ownerID = pinfo.m_nCurVehicleOwnerID;

				pinfo.m_nCurVehicleID = 0;
				pinfo.m_nCurVehicleOwnerID = 0;
				pinfo.m_nCurVehiclePos = 0;
			}
		}
        else if (sceneID == 1)
		{
			//乐园
			AmusementPlayer pinfo = AmusementData.GetAmusementGuestById(roleID);
			if (pinfo != null && pinfo.m_ItemIndex == 0 && pinfo.m_PoseAniID == 0)
			{
				ownerID = pinfo.m_nCurVehicleOwnerID;

				pinfo.m_nCurVehicleID = 0;
				pinfo.m_nCurVehicleOwnerID = 0;
				pinfo.m_nCurVehiclePos = 0;

				player = AmusementData.GetAmusementPlayerById(roleID);
			}
		}
		else if (sceneID == 2)
		{
			//练舞
			player = RoomData.GetRoomPlayerByID(roleID);
			
			RoomPlayer pinfo = RoomData.GetPlayerInfoByID(RoleRoomType.Dancer, roleID);
			if (pinfo != null)
			{
				ownerID = pinfo.m_nCurVehicleOwnerID;

				pinfo.m_nCurVehicleID = 0;
				pinfo.m_nCurVehicleOwnerID = 0;
				pinfo.m_nCurVehiclePos = 0;
			}
			else
			{
				pinfo = RoomData.GetPlayerInfoByID(RoleRoomType.Audience, roleID);
				if (pinfo != null)
				{
					ownerID = pinfo.m_nCurVehicleOwnerID;

					pinfo.m_nCurVehicleID = 0;
					pinfo.m_nCurVehicleOwnerID = 0;
					pinfo.m_nCurVehiclePos = 0;
				}
			}
		}
        else if (sceneID == 3) 
		{
			//应援
			player = DanceGroupCeremonyData.GetCeremonyPlayerById(roleID);
			CeremonyPlayerShowInfo pinfo = DanceGroupCeremonyData.GetCeremonyGuestById(roleID);
			if (pinfo != null)
			{
				ownerID = pinfo.m_nCurVehicleOwnerID;

				pinfo.m_nCurVehicleID = 0;
				pinfo.m_nCurVehicleOwnerID = 0;
				pinfo.m_nCurVehiclePos = 0;
			}
			else if (DanceGroupCeremonyData.IsFakeRoom)
			{
				// With no guest record in a fake ceremony room the role counts as its own owner,
				// so the owner unload runs and, with checkDic, its whole rider list is dismissed.
				ownerID = roleID;
			}
		}

        if (player != null)
        {
            PlayerBase myPlayer = CommonLogicData.MainPlayer;
            if (myPlayer != null && myPlayer.RoleAttr != null && myPlayer.RoleAttr.RoleID == roleID)
            {
                m_nCurVehicle = 0;
                m_nCurVehicleOwner = 0;
                m_bIsMyVehicle = false;
                if (AmusementUI_Control.amusementcontrol != null)
				{
                    AmusementUI_Control.amusementcontrol.ChangeToRoomUI();
				}

                if (WeddingRoomUI_Control.weddingroomcontrol != null)
				{					
                    WeddingRoomUI_Control.weddingroomcontrol.ChangeVehicleUI(false);
				}
            }

			// ownerID was read from the info record before its fields were zeroed above, which is
			// what lets this choose the owner or rider path.
			if (roleID == ownerID)
				OffSelfVehicle(player);
			else
				OffOtherVehicle(player);

			// PlayerQuitRoom passes false because it walks the rider list itself; passing true
			// there would remove entries from the list being iterated.
			if (checkDic)
				RemovePassenger(roleID, ownerID);
        }
	}

	//SyncVehiclePlayerAnimation
	public static void SyncVehiclePlayerAnimation(uint ownerID, AniMoveState aniMoveState)
	{
		// Only the amusement and wedding venues propagate movement; the owner is in its own list,
		// so it receives the animation too.
		if (m_SceneID == 1 || m_SceneID == 0)
		{
			if (m_DicVehiclePassenger.ContainsKey(ownerID))
			{
				PlayerBase player = null;
				List<uint> list = m_DicVehiclePassenger[ownerID];
				for (int i = 0; i < list.Count; i++)
				{
					if (m_SceneID == 1)
					{
						//乐园
						player = AmusementData.GetAmusementPlayerById(list[i]);
					}
					else if (m_SceneID == 0)
					{
						//婚礼
						player = MyWeddingRoomData.GetWeddingPlayerById(list[i]);
					}

					if (player != null && player.RoleStyle != null)
					{
						player.RoleStyle.PlayMoveAnimation(aniMoveState);
					}
				}
			}
		}
	}

	//CheckOnVehicle
	public static bool CheckOnVehicle(uint roleID)
	{
		// True only when roleID is a map key, that is an owner with a rider list; a rider who owns
		// no entry returns false.
		bool flag = false;
		if (m_DicVehiclePassenger.ContainsKey(roleID))
		{
			flag = true;
		}
		return flag;
	}

	//AddPassenger
	public static void AddPassenger(uint roleID, uint ownerID)
	{
		if (m_DicVehiclePassenger.ContainsKey(ownerID))
		{
			m_DicVehiclePassenger[ownerID].Add(roleID);
		}
		else
		{
			List<uint> list = new List<uint>();
			list.Add(roleID);
			m_DicVehiclePassenger.Add(ownerID, list);
		}
	}
	
	//RemovePassenger
	public static void RemovePassenger(uint roleID, uint ownerID)
	{
		if (m_DicVehiclePassenger.ContainsKey(ownerID))
		{
			// An owner leaving unseats all its riders and drops the entry; any other role is
			// removed by value, first occurrence only.
			if (roleID == ownerID)
				PlayerQuitRoom(roleID);
			else
				m_DicVehiclePassenger[ownerID].Remove(roleID);
		}
	}

	//PlayerQuitRoom
	public static void PlayerQuitRoom(uint roleID)
	{
		List<uint> list = null;
		if (m_DicVehiclePassenger.ContainsKey(roleID))
		{
			list = m_DicVehiclePassenger[roleID];
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					// Each rider, the owner included, is unseated with checkDic false so the list
					// stays unchanged during the loop; the entry is removed afterwards.
					PlayerOffVehicle(list[i], m_SceneID, false);
				}
			}
			m_DicVehiclePassenger.Remove(roleID);
		}
	}

	//QuitRoom
	public static void QuitRoom(ushort sceneID)
	{
		// The map is cleared unconditionally, but local ride fields and the main player's vehicle
		// attributes reset only while IsOnVehicle holds.
		m_DicVehiclePassenger.Clear();
		if(IsOnVehicle)
		{
			m_nCurVehicle = 0;
			m_nCurVehicleOwner = 0;
			m_bIsMyVehicle = false;
			m_SceneID = 0;

			PlayerBase myPlayer = CommonLogicData.MainPlayer;
			if (myPlayer != null && myPlayer.RoleAttr != null)
			{
				if (myPlayer.RoleAttr.VehicleID != 0 ||
				    myPlayer.RoleAttr.VehiclePos != 0)
				{
					myPlayer.RoleAttr.VehicleID = 0;
					myPlayer.RoleAttr.VehiclePos = 0;
				}
			}
		}
	}

	//QuitRoomUnloard
	public static void QuitRoomUnloard()
	{
		PlayerBase myPlayer = CommonLogicData.MainPlayer;
		if (myPlayer != null && myPlayer.RoleAttr != null)
		{
			if (myPlayer.RoleAttr.VehicleID != 0 ||
			    myPlayer.RoleAttr.VehiclePos != 0)
			{
				// Must run before QuitRoom: QuitRoom zeroes the main player's VehicleID and
				// VehiclePos and the remembered owner, after which this finds nothing to unload.
				if (myPlayer.RoleAttr.RoleID == m_nCurVehicleOwner)
					OffSelfVehicle(myPlayer);
				else
					OffOtherVehicle(myPlayer);
			}
		}
	}

	//OnSelfVehicle
	private static void OnSelfVehicle(uint vehicleID, int vehiclePos, PlayerBase player)
	{
        if (player != null && player.RoleAttr != null)
		{
			player.RoleAttr.VehicleID = vehicleID;
			player.RoleAttr.VehiclePos = vehiclePos;
            
			player.ShowVehicle(true);
		}
	}

	//OnOtherVehicle
	private static void OnOtherVehicle(uint vehicleID, int vehiclePos, 
        uint ownerID, PlayerBase player, PlayerBase owner)
	{
		if (player != null && player.RoleAttr != null)
		{
			// A rider stores only its seat; its VehicleID is left as is and no vehicle model is
			// shown for it.
			player.RoleAttr.VehiclePos = vehiclePos;

			//Follow
			if (player.MovementMotor != null && owner != null)
			{
				// The owner is looked up by the same venue rules as the rider and may not be
				// present in the venue.
				player.MovementMotor.SetFollowTarget(owner.transform, 0, 0, null);

				// In the amusement venue the scene moves the player to the owner's position via
				// SetPlayerToOcean.
				if (m_SceneID == 1 && CSceneBehaviour.Current != null)
				{
					AmusementScene scene = CSceneBehaviour.Current.gameObject.GetComponent<AmusementScene>();
					if (scene != null)
						scene.SetPlayerToOcean(owner.transform.position);
				}
			}

			// Move sync is switched off for riders here and again when they leave.
			PlayerMoveController pmc = player.gameObject.GetComponent<PlayerMoveController>();
			if (pmc != null)
				pmc.SetSyncMoveInfo(false);

			//Animation
			if (player.RoleStyle != null)
				player.RoleStyle.ChangeOtherVehicleAnimation(vehicleID, vehiclePos, ownerID);
		}
	}

	//OffSelfVehicle
	private static void OffSelfVehicle(PlayerBase player)
	{
		if (player != null && player.RoleAttr != null)
		{
			player.RoleAttr.VehicleID = 0;
			player.RoleAttr.VehiclePos = 0;

            player.ShowVehicle(false);

			// Speed is reset to 0 so the dismounted player does not keep the vehicle's speed.
			if (player.MovementMotor != null)
				player.MovementMotor.ChangeMoveSpeed(0);
		}
	}

	//OffOtherVehicle
	private static void OffOtherVehicle(PlayerBase player)
	{
		if (player != null && player.RoleAttr != null)
		{
			player.RoleAttr.VehicleID = 0;
			player.RoleAttr.VehiclePos = 0;

			if (player.MovementMotor != null)
			{
				// Clearing the follow target detaches the rider from the owner's transform.
				player.MovementMotor.SetFollowTarget(null, 0, 0, null);
				player.MovementMotor.ChangeMoveSpeed(0);
			}

			PlayerMoveController pmc = player.gameObject.GetComponent<PlayerMoveController>();
			if (pmc != null)
				pmc.SetSyncMoveInfo(false);

			if (player.RoleStyle != null)
				player.RoleStyle.ChangeOtherVehicleAnimation(0,0,0);
		}
	}

	//CheckCanInvite
	public static bool CheckCanInvite()
	{
		bool flag = false;
		if (IsOnVehicle && IsMyVehicle)
		{
			VehicleInfo info = VehicleMgr.GetVehicleInfoByID(m_nCurVehicle);
			// Inviting needs room beyond the owner, for example a maximum of 2 allows the owner
			// plus one guest.
			if (info != null && info.m_nMaxPassenger > 1)
				flag = true;
		}
		return flag;
	}

	//is on vehicle
	public static bool IsOnVehicle
	{
		get
		{
			return m_nCurVehicle != 0;
		}
	}

	//is my vehicle
	public static bool IsMyVehicle
	{
		get
		{
			return m_bIsMyVehicle;
		}
	}
	
	//GetVehicleFromPlayerItem
	private static List<CItemBase> GetVehicleFromPlayerItem()
	{
		// Returns an empty list when there is no main player or item data.
		List<CItemBase> ret = new List<CItemBase>();
		PlayerBase player = CommonLogicData.MainPlayer;
		if (player != null && player.RoleItem != null)
		{
			ret = player.RoleItem.GetVehicleList();
		}
		return ret;
	}
	
	//GetVehicleFromMall
	private static List<MallGood> GetVehicleFromMall()
	{
		List<MallGood> allvehicle = MallGoodsData.GetGoodsListByTypeArray(
			new GoodsType[] { GoodsType.VEHICLE }, GoodsCoinCategory.ALL);
		return allvehicle;
	}

	//PrepareAllVehicleItemList
	public static void PrepareAllVehicleItemList()
	{
		m_ListAllVehicleItem.Clear();
		m_ListPlayerVehicleItemID.Clear();

		List<CItemBase> ownedItemList = GetVehicleFromPlayerItem();
		for (int i = 0; i < ownedItemList.Count; i++)
		{
			CItemBase itemBase = ownedItemList[i];
			if (itemBase != null && itemBase.IsValid() && itemBase.IsVehicle())
			{
				m_ListAllVehicleItem.Add(itemBase);
				m_ListPlayerVehicleItemID.Add(itemBase.ItemInfo.m_nType);
			}
		}

		List<MallGood> canBuyMallGoodList = GetVehicleFromMall();
		for (int i = 0; i < canBuyMallGoodList.Count; i++)
		{
			MallGood mallgood = canBuyMallGoodList[i];
			// Precious goods are skipped, and so are mall types already owned, so an owned vehicle
			// is listed once, from inventory.
			if (mallgood != null && !mallgood.IsPrecious && !m_ListPlayerVehicleItemID.Contains(mallgood.m_nType))
			{
				CItemInfo iteminfo = mallgood.m_ItemInfo;
				CItemBase itemBase = CItemBase.CreateItem(iteminfo);
				if (itemBase != null && itemBase.IsVehicle())
				{
					m_ListAllVehicleItem.Add(itemBase);
				}
			}
		}
	}

	//GetVehicleItemListByPage
	public static List<CItemBase> GetVehicleItemListByPage(int page, int count)
	{
		List<CItemBase> templist = new List<CItemBase>();
		int all = m_ListAllVehicleItem.Count;

		// count must be positive, or this divides by zero. Example: 7 items, count 3 gives 3
		// pages; page 5 is clamped to 2, starts at index 6 and returns 1 item. An empty list gives
		// 1 page and returns an empty range.
		int totalpage = all / count;
		if (all % count > 0)
			totalpage++;
		if (totalpage == 0)
			totalpage = 1;
		if (page >= totalpage)
			page = totalpage - 1;

		int beginindex = page * count;
		int getcount = count;
		if (beginindex + count > all)
			getcount = all - beginindex;

		templist = m_ListAllVehicleItem.GetRange(beginindex, getcount);
		return templist;
	}
	
	//AllVehicleItemCount
	public static int AllVehicleItemCount
	{
		get
		{
			return m_ListAllVehicleItem.Count;
		}
	}
}
