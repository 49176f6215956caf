using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic.Role;
using UnityEngine;

/// <summary>
/// A role shown in the game (the main player, other players, NPCs): its data (attributes, items,
/// genes), its body with the cloth parts, gene effects, cloth effects and vehicle, the style of the
/// scene it stands in, and the UI cameras that show it in windows.
/// </summary>
public partial class PlayerBase : MonoBehaviour
{
	private PlayerAttr m_RoleAttr = null;
	private PlayerItem m_RoleItem = null;
	private PlayerGene m_RoleGene = null;
	private PlayerStyle m_RoleStyle = null;
	private PlayerTitle m_RoleTitle = null;
	private PlayerPivot m_RolePivot = null;
	private PlayerBone m_RoleBone = null;
	private GameObject m_RoleBody = null;
	private PlayerMovementMotor m_MovementMotor = null;
	private ChatBubble m_ChatBubble = null;

	private PlayerStyleType m_CurStyle = PlayerStyleType.None;
	private PlayerMoveType m_PlayerMoveType = PlayerMoveType.Walk;
	private bool m_bToShow = false;
	private bool m_bBodyCreated = false;
	private bool m_bUseLightProb = true;
	private float m_fBodySize = 1f;

	// 身上的部件: 部位 -> 物品类型 / 模型节点
	private Dictionary<ItemCloth_Type, uint> m_BodyPartItems = new Dictionary<ItemCloth_Type, uint>();
	private Dictionary<ItemCloth_Type, GameObject> m_BodyParts = new Dictionary<ItemCloth_Type, GameObject>();
	// 基因特效, 服饰特效
	private Dictionary<ushort, GameObject> m_EffectParts = new Dictionary<ushort, GameObject>();
	private Dictionary<ItemCloth_Type, GameObject> m_ClothEffects = new Dictionary<ItemCloth_Type, GameObject>();
	private GameObject m_Vehicle = null;
	private GameObject m_VIPEnterRoomEffect = null;
	private GameObject m_StageFootEffect = null;

	private Camera m_UIRoleCamera = null;
	private Camera m_UIFaceCamera = null;
	private Camera m_UICoupleFaceCamera = null;
	private Camera m_UIHalfBodyCamera = null;

	public GameLayer m_CurrentPlayerLayer = GameLayer.Player;

	public PlayerAttr RoleAttr
	{
		get { return m_RoleAttr; }
		set { m_RoleAttr = value; }
	}

	public PlayerItem RoleItem
	{
		get { return m_RoleItem; }
		set { m_RoleItem = value; }
	}

	public PlayerGene RoleGene
	{
		get { return m_RoleGene; }
		set { m_RoleGene = value; }
	}

	public PlayerStyle RoleStyle
	{
		get { return m_RoleStyle; }
	}

	public PlayerTitle RoleTitle
	{
		get { return m_RoleTitle; }
	}

	public PlayerPivot RolePivot
	{
		get { return m_RolePivot; }
	}

	public PlayerBone RoleBone
	{
		get { return m_RoleBone; }
		set { m_RoleBone = value; }
	}

	/// <summary>
	/// The body node; cloth parts, effects and the vehicle hang under it.
	/// </summary>
	public GameObject RoleBody
	{
		get { return m_RoleBody; }
		set { m_RoleBody = value; }
	}

	public PlayerMovementMotor MovementMotor
	{
		get { return m_MovementMotor; }
		set { m_MovementMotor = value; }
	}

	public Camera UIRoleCamera
	{
		get { return m_UIRoleCamera; }
	}

	public bool BodyCreated
	{
		get { return m_bBodyCreated; }
	}

	public bool HasVehicle
	{
		get { return m_Vehicle != null; }
	}

	public PlayerMoveType PlayerMoveType
	{
		get { return m_PlayerMoveType; }
		set { m_PlayerMoveType = value; }
	}

	public bool IsToShow
	{
		get { return m_bToShow; }
		set
		{
			m_bToShow = value;
			if (m_RoleBody != null)
			{
				m_RoleBody.SetActive(m_bToShow);
			}
		}
	}

	/// <summary>
	/// Switching to another style removes every PlayerStyle on the object before adding the new
	/// one; setting the same style again re-awakens it.
	/// </summary>
	public PlayerStyleType CurrentStyle
	{
		get { return m_CurStyle; }
		set
		{
			if (m_CurStyle != value || m_RoleStyle == null)
			{
				PlayerStyle[] arStyles = gameObject.GetComponents<PlayerStyle>();
				for (int i = 0; i < arStyles.Length; i++)
				{
					arStyles[i].BeRemoved();
					Object.Destroy(arStyles[i]);
				}
				m_CurStyle = value;
				m_RoleStyle = CreateStyle(value);
			}
			else
			{
				m_RoleStyle.ReAwake();
			}
		}
	}

	private PlayerStyle CreateStyle(PlayerStyleType styleType)
	{
		PlayerStyle style = null;
		AddStyle(styleType, ref style);
		return style;
	}

	/// <summary>
	/// Adds the style component of the type (PlayerBase.Styles.cs); none for None.
	/// </summary>
	partial void AddStyle(PlayerStyleType styleType, ref PlayerStyle style);

	/// <summary>
	/// Builds the body with what the role wears (its default clothes where a slot is bare), then
	/// its gene effects, title and chat bubble; an NPC's body is named after its kind and table id
	/// (npcId), and it gets no title.
	/// </summary>
	public IEnumerator CreatePhysics(bool bVisible, PhysicsType physicsType = PhysicsType.Player, byte npcId = 0)
	{
		IEnumerator itor = CreateBody(bVisible, physicsType == PhysicsType.Player ? "Body" : physicsType + "_" + npcId);
		while (itor.MoveNext())
		{
			yield return null;
		}
		if (m_RoleItem != null)
		{
			for (ItemCloth_Type cloth = ItemCloth_Type.ItemCloth_Type_Hair; cloth < ItemCloth_Type.ItemCloth_Type_Max; ++cloth)
			{
				LoveDance.Client.Network.Item.CEquipItem equip = m_RoleItem.GetRelatedEquip(cloth);
				if (equip != null)
				{
					AttachBodyPart(equip.ItemInfo.m_nType, cloth, equip.ItemInfo.m_strAtlas + ".clh");
					if (equip.m_EffectId != 0)
					{
						AttachClothEffect(equip.m_EffectId, cloth);
					}
				}
			}
		}
		if (m_RoleGene != null)
		{
			foreach (KeyValuePair<ushort, LoveDance.Client.Network.Gene.GeneData> kvp in m_RoleGene.AllGene)
			{
				AttachEffect(kvp.Key);
			}
		}
		if (physicsType == PhysicsType.Player)
		{
			CreateTitle();
		}
		FinishBody();
	}

	/// <summary>
	/// The main role's body, then the given scene style.
	/// </summary>
	public IEnumerator CreateMainPlayerPhysics(PlayerStyleType styleType)
	{
		IEnumerator itor = CreatePhysics(true, PhysicsType.Player);
		while (itor.MoveNext())
		{
			yield return null;
		}
		CurrentStyle = styleType;
	}

	/// <summary>
	/// Builds the body with the given part resources (a studio's outfit) instead of the items.
	/// </summary>
	public IEnumerator CreatePhysics(bool bVisible, Dictionary<ItemCloth_Type, string> cloths)
	{
		IEnumerator itor = CreateBody(bVisible, "Body");
		while (itor.MoveNext())
		{
			yield return null;
		}
		foreach (KeyValuePair<ItemCloth_Type, string> kvp in cloths)
		{
			AttachBodyPart(0, kvp.Key, kvp.Value);
		}
		CreateTitle();
		FinishBody();
	}

	private IEnumerator CreateBody(bool bVisible, string bodyName)
	{
		if (m_RoleBody == null)
		{
			m_RoleBody = new GameObject(bodyName);
			m_RoleBody.transform.parent = transform;
			m_RoleBody.transform.localPosition = Vector3.zero;
			m_RoleBone = m_RoleBody.AddComponent<PlayerBone>();
			m_RoleBone.m_RootBone = m_RoleBody.transform;
			yield return null;
		}
		m_RolePivot = gameObject.GetComponent<PlayerPivot>();
		if (m_RolePivot == null)
		{
			m_RolePivot = gameObject.AddComponent<PlayerPivot>();
			m_RolePivot.AwakeEx(m_RoleBody.transform, m_CurrentPlayerLayer, m_RoleBone.m_RootBone);
		}
		IsToShow = bVisible;
	}

	private void FinishBody()
	{
		m_RoleBody.transform.localScale = Vector3.one * m_fBodySize;
		CommonFunc.SetLayer(gameObject, m_CurrentPlayerLayer, true);
		m_bBodyCreated = true;
		// Styles and other listeners on this object hear of the body; a missing handler is no error.
		SendMessage("OnBodyCreated", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The name plate and the chat bubble (PlayerBase.Title.cs).
	/// </summary>
	partial void CreateTitle();

	public void HideChatBubble()
	{
		if (m_ChatBubble != null)
		{
			m_ChatBubble.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The item type worn in the slot as the body shows it; 0 when bare.
	/// </summary>
	public uint GetBodyPartItem(ItemCloth_Type clothType)
	{
		uint itemType;
		return m_BodyPartItems.TryGetValue(clothType, out itemType) ? itemType : 0;
	}

	private void AttachBodyPart(uint itemType, ItemCloth_Type clothType, string resName)
	{
		DetachBodyPart(clothType);
		GameObject part = new GameObject(resName);
		part.transform.parent = m_RoleBody.transform;
		part.transform.localPosition = Vector3.zero;
		m_BodyParts[clothType] = part;
		m_BodyPartItems[clothType] = itemType;
	}

	private void DetachBodyPart(ItemCloth_Type clothType)
	{
		GameObject part;
		if (m_BodyParts.TryGetValue(clothType, out part))
		{
			Object.Destroy(part);
			m_BodyParts.Remove(clothType);
		}
		m_BodyPartItems.Remove(clothType);
	}

	/// <summary>
	/// Puts on a part; items it excludes (a suit excludes body and legs) come off first.
	/// </summary>
	public IEnumerator LoadBodyPartAsync(uint itemType, ItemCloth_Type clothType, string resName, List<ItemCloth_Type> excludeItems, bool bRefreshLayer)
	{
		yield return null;
		if (excludeItems != null)
		{
			for (int i = 0; i < excludeItems.Count; ++i)
			{
				DetachBodyPart(excludeItems[i]);
			}
		}
		if (m_RoleBody != null)
		{
			AttachBodyPart(itemType, clothType, resName);
			if (bRefreshLayer)
			{
				RefashPlayerLayerTo(m_CurrentPlayerLayer);
			}
		}
	}

	/// <summary>
	/// Takes the part off; with bRevertDefault the role's default cloth of the slot is put back.
	/// </summary>
	public IEnumerator UnloadBodyPartAsync(ItemCloth_Type clothType, bool bRevertDefault = true, bool bRefreshLayer = false)
	{
		yield return null;
		DetachBodyPart(clothType);
		if (bRevertDefault && m_RoleItem != null && m_RoleBody != null)
		{
			LoveDance.Client.Network.Item.CEquipItem equip = m_RoleItem.GetDefaultEquip(clothType);
			if (equip != null)
			{
				AttachBodyPart(equip.ItemInfo.m_nType, clothType, equip.ItemInfo.m_strAtlas + ".clh");
			}
		}
		if (bRefreshLayer)
		{
			RefashPlayerLayerTo(m_CurrentPlayerLayer);
		}
	}

	/// <summary>
	/// Puts every slot back to what the role's items say.
	/// </summary>
	public IEnumerator RevertBodyAsync(bool bRefreshLayer)
	{
		yield return null;
		for (ItemCloth_Type cloth = ItemCloth_Type.ItemCloth_Type_Hair; cloth < ItemCloth_Type.ItemCloth_Type_Max; ++cloth)
		{
			DetachBodyPart(cloth);
			LoveDance.Client.Network.Item.CEquipItem equip = m_RoleItem != null ? m_RoleItem.GetRelatedEquip(cloth) : null;
			if (equip != null && m_RoleBody != null)
			{
				AttachBodyPart(equip.ItemInfo.m_nType, cloth, equip.ItemInfo.m_strAtlas + ".clh");
			}
		}
		if (bRefreshLayer)
		{
			RefashPlayerLayerTo(m_CurrentPlayerLayer);
		}
	}

	/// <summary>
	/// Only the default clothes, as a role with nothing worn.
	/// </summary>
	public IEnumerator ReverBodyToNormalImageAsync()
	{
		yield return null;
		for (ItemCloth_Type cloth = ItemCloth_Type.ItemCloth_Type_Hair; cloth < ItemCloth_Type.ItemCloth_Type_Max; ++cloth)
		{
			DetachBodyPart(cloth);
			LoveDance.Client.Network.Item.CEquipItem equip = m_RoleItem != null ? m_RoleItem.GetDefaultEquip(cloth) : null;
			if (equip != null && m_RoleBody != null)
			{
				AttachBodyPart(equip.ItemInfo.m_nType, cloth, equip.ItemInfo.m_strAtlas + ".clh");
			}
		}
	}

	/// <summary>
	/// A transformed role wears its transform clothes; otherwise its own.
	/// </summary>
	public void ChangeClothToTransform(bool bRefreshLayer)
	{
		if (m_RoleAttr != null && m_RoleAttr.TransformID != 0 && m_RoleItem != null)
		{
			List<LoveDance.Client.Network.Item.CItemBase> transformCloths = m_RoleItem.GetItemList(Item_Column.ItemPlayerColumn_ClothTransform);
			for (int i = 0; i < transformCloths.Count; ++i)
			{
				LoveDance.Client.Network.Item.CEquipItem equip = transformCloths[i] as LoveDance.Client.Network.Item.CEquipItem;
				if (equip != null && equip.IsValid() && m_RoleBody != null)
				{
					AttachBodyPart(equip.ItemInfo.m_nType, (ItemCloth_Type)equip.GetClothPos(), equip.ItemInfo.m_strAtlas + ".clh");
				}
			}
		}
		else
		{
			MainCoroutine.mainCoroutine.StartCoroutine(RevertBodyAsync(bRefreshLayer));
		}
	}

	public void OnRefreshTransformID(int transformID)
	{
		m_RoleAttr.TransformID = (ushort)transformID;
		ChangeClothToTransform(true);
		if (m_RoleStyle != null && m_bBodyCreated)
		{
			m_RoleStyle.RemoveWalkAnimation();
			m_RoleStyle.AddWalkAnimation();
		}
	}

	private void AttachEffect(ushort geneId)
	{
		if (m_RoleBody != null && !m_EffectParts.ContainsKey(geneId))
		{
			GameObject effect = new GameObject("GeneEffect_" + geneId);
			effect.transform.parent = m_RoleBody.transform;
			m_EffectParts[geneId] = effect;
		}
	}

	public IEnumerator LoadEffectPartAsync(ushort geneId, int param1, int param2, bool bRefreshLayer)
	{
		yield return null;
		AttachEffect(geneId);
		if (bRefreshLayer)
		{
			RefashPlayerLayerTo(m_CurrentPlayerLayer);
		}
	}

	public IEnumerator UnloadEffectPartAsync(ushort geneId, bool bRefreshLayer = true)
	{
		yield return null;
		GameObject effect;
		if (m_EffectParts.TryGetValue(geneId, out effect))
		{
			Object.Destroy(effect);
			m_EffectParts.Remove(geneId);
		}
	}

	/// <summary>
	/// Shows exactly the effects of the role's genes.
	/// </summary>
	public IEnumerator RevertEffectAsync(bool bRefreshLayer)
	{
		yield return null;
		foreach (GameObject effect in m_EffectParts.Values)
		{
			Object.Destroy(effect);
		}
		m_EffectParts.Clear();
		if (m_RoleGene != null)
		{
			foreach (ushort geneId in m_RoleGene.AllGene.Keys)
			{
				AttachEffect(geneId);
			}
		}
	}

	private void AttachClothEffect(uint effectId, ItemCloth_Type clothType)
	{
		DetachClothEffect(clothType);
		if (m_RoleBody != null)
		{
			GameObject effect = new GameObject("ClothEffect_" + effectId);
			effect.transform.parent = m_RoleBody.transform;
			m_ClothEffects[clothType] = effect;
		}
	}

	private void DetachClothEffect(ItemCloth_Type clothType)
	{
		GameObject effect;
		if (m_ClothEffects.TryGetValue(clothType, out effect))
		{
			Object.Destroy(effect);
			m_ClothEffects.Remove(clothType);
		}
	}

	/// <summary>
	/// The cloth effect on the slot, in the given seven-colour colour (0: its own).
	/// </summary>
	public IEnumerator LoadClothEffect(uint effectId, ItemCloth_Type clothType, int color)
	{
		yield return null;
		AttachClothEffect(effectId, clothType);
	}

	public IEnumerator LoadClothEffect(uint effectId, ItemCloth_Type clothType, uint color)
	{
		return LoadClothEffect(effectId, clothType, (int)color);
	}

	public IEnumerator UnloadClothEffect(ItemCloth_Type clothType)
	{
		yield return null;
		DetachClothEffect(clothType);
	}

	/// <summary>
	/// Shows or hides the cloth effects worn (the in-match effect setting), keeping them.
	/// </summary>
	public void ShowClothEffect(bool show)
	{
		foreach (GameObject effect in m_ClothEffects.Values)
		{
			effect.SetActive(show);
		}
	}

	public bool HasClothEffect(ItemCloth_Type clothType)
	{
		return m_ClothEffects.ContainsKey(clothType);
	}

	/// <summary>
	/// Shows the cloth effects of what the role wears; the low display setting (0) shows none.
	/// </summary>
	public IEnumerator RevertClothEffectAsync()
	{
		yield return null;
		ChangeClothEffect();
	}

	public void ChangeClothEffect()
	{
		for (ItemCloth_Type cloth = ItemCloth_Type.ItemCloth_Type_Hair; cloth < ItemCloth_Type.ItemCloth_Type_Max; ++cloth)
		{
			LoveDance.Client.Network.Item.CEquipItem equip = m_RoleItem != null ? m_RoleItem.GetRelatedEquip(cloth) : null;
			if (equip != null && equip.m_EffectId != 0 && PlayerSetting.ClothEffectLevel > 0)
			{
				AttachClothEffect(equip.m_EffectId, cloth);
			}
			else
			{
				DetachClothEffect(cloth);
			}
		}
	}

	public IEnumerator LoadVehicleAsync(uint vehicleId, bool bRefreshLayer)
	{
		yield return null;
		if (m_Vehicle != null)
		{
			Object.Destroy(m_Vehicle);
		}
		m_Vehicle = null;
		if (vehicleId != 0 && m_RoleBody != null)
		{
			m_Vehicle = new GameObject("Vehicle_" + vehicleId);
			m_Vehicle.transform.parent = transform;
			m_Vehicle.transform.localPosition = Vector3.zero;
			if (bRefreshLayer)
			{
				RefashPlayerLayerTo(m_CurrentPlayerLayer);
			}
		}
	}

	public IEnumerator UnloadVehicleAsync(bool bRefreshLayer)
	{
		return LoadVehicleAsync(0, bRefreshLayer);
	}

	/// <summary>
	/// Puts the role back on the vehicle its attributes name (or none).
	/// </summary>
	public IEnumerator RevertVehicleAsync(bool bRefreshLayer)
	{
		return LoadVehicleAsync(m_RoleAttr != null ? m_RoleAttr.VehicleID : 0, bRefreshLayer);
	}

	public void ShowVehicle(bool bShow)
	{
		if (m_Vehicle != null)
		{
			m_Vehicle.SetActive(bShow);
		}
	}

	/// <summary>
	/// The default foot effect (EffectLoader.DefaultFootEffect, loaded before) under the body while
	/// it dances on a stage.
	/// </summary>
	public void AttachDefaultEffectForStage()
	{
		if (m_StageFootEffect == null && m_RoleBody != null && EffectLoader.DefaultFootEffect != null)
		{
			m_StageFootEffect = (GameObject)Object.Instantiate(EffectLoader.DefaultFootEffect);
			m_StageFootEffect.transform.parent = m_RoleBody.transform;
			m_StageFootEffect.transform.localPosition = Vector3.zero;
		}
	}

	public void DettachDefaultEffectForStage()
	{
		if (m_StageFootEffect != null)
		{
			Object.Destroy(m_StageFootEffect);
			m_StageFootEffect = null;
		}
	}

	public void LoadVIPEnterRoomEffect()
	{
		MainCoroutine.mainCoroutine.StartCoroutine(LoadVIPEnterRoomEffectAsync());
	}

	/// <summary>
	/// A VIP entering a room shows the entrance effect of its level.
	/// </summary>
	public IEnumerator LoadVIPEnterRoomEffectAsync()
	{
		yield return null;
		if (m_RoleAttr != null && m_RoleAttr.IsVIP && m_VIPEnterRoomEffect == null)
		{
			m_VIPEnterRoomEffect = new GameObject("VIPEnterRoomEffect_" + m_RoleAttr.VIPLevel);
			m_VIPEnterRoomEffect.transform.parent = transform;
		}
	}

	public void UnloadVIPEnterRoomEffect()
	{
		if (m_VIPEnterRoomEffect != null)
		{
			Object.Destroy(m_VIPEnterRoomEffect);
			m_VIPEnterRoomEffect = null;
		}
	}

	public void SetRoleAttrVIPInfo(bool bIsVIP, ushort nVIPLevel)
	{
		m_RoleAttr.IsVIP = bIsVIP;
		m_RoleAttr.VIPLevel = nVIPLevel;
	}

	public void RefreshVIPIcon()
	{
		if (m_RoleTitle != null)
		{
			m_RoleTitle.gameObject.SendMessage("RefreshVIPIcon", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void RefreshVIPAnimation()
	{
		if (m_RoleStyle != null)
		{
			m_RoleStyle.RefreshVIPAnimation();
		}
	}

	public void InitBodySize(float size)
	{
		m_fBodySize = size;
		if (m_RoleBody != null)
		{
			m_RoleBody.transform.localScale = Vector3.one * m_fBodySize;
		}
	}

	public void SetBodyScale(float scale)
	{
		transform.localScale = Vector3.one * scale;
	}

	public void SetCurrentLayer(GameLayer layer)
	{
		m_CurrentPlayerLayer = layer;
	}

	public void RefashPlayerLayerTo(GameLayer layer)
	{
		m_CurrentPlayerLayer = layer;
		CommonFunc.SetLayer(gameObject, layer, true);
	}

	public void EnableLightProb(bool bEnable)
	{
		m_bUseLightProb = bEnable;
	}

	/// <summary>
	/// A camera that draws the role alone into the screen rect between the two world corners
	/// (seen through ca), the role moved onto targetLayer.
	/// </summary>
	private Camera CreateUICamera(string name, Vector3 topLeft, Vector3 bottomRight, Camera ca, CameraLevel camLevel, GameLayer targetLayer, Vector3 localPos, float fieldOfView)
	{
		if (ca == null)
		{
			ca = Camera.main;
		}
		IsToShow = true;
		GameObject cameraObject = new GameObject(name);
		cameraObject.transform.parent = transform;
		cameraObject.transform.localPosition = localPos;
		Camera newCamera = cameraObject.AddComponent<Camera>();
		newCamera.clearFlags = CameraClearFlags.Nothing;
		newCamera.depth = ca.depth;
		newCamera.cullingMask = 1 << (int)targetLayer;
		newCamera.fieldOfView = fieldOfView;
		newCamera.nearClipPlane = camLevel.Level.x;
		newCamera.farClipPlane = camLevel.Level.y;
		UpdateCameraRect(newCamera, topLeft, bottomRight, ca);
		RefashPlayerLayerTo(targetLayer);
		EnableLightProb(false);
		return newCamera;
	}

	private void UpdateCameraRect(Camera cam, Vector3 topLeft, Vector3 bottomRight, Camera ca)
	{
		Vector3 topLeftPos = ca.WorldToScreenPoint(topLeft);
		Vector3 bottomRightPos = ca.WorldToScreenPoint(bottomRight);
		cam.rect = new Rect(topLeftPos.x / Screen.width, bottomRightPos.y / Screen.height,
			(bottomRightPos.x - topLeftPos.x) / Screen.width, (topLeftPos.y - bottomRightPos.y) / Screen.height);
	}

	private void DestroyUICamera(ref Camera cam)
	{
		if (cam != null)
		{
			Object.Destroy(cam.gameObject);
			cam = null;
		}
		if (m_UIRoleCamera == null && m_UIFaceCamera == null && m_UICoupleFaceCamera == null && m_UIHalfBodyCamera == null)
		{
			RefashPlayerLayerTo(GameLayer.Player);
			EnableLightProb(true);
		}
	}

	public void CreateUIRoleCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca)
	{
		CreateUIRoleCamera(topLeft, bottomRight, ca, new CameraLevel(CameraLevel.UIPlayer), GameLayer.Player_UI);
	}

	public void CreateUIRoleCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca, GameLayer targetLayer)
	{
		CreateUIRoleCamera(topLeft, bottomRight, ca, new CameraLevel(CameraLevel.UIPlayer), targetLayer);
	}

	public void CreateUIRoleCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca, CameraLevel camLevel, GameLayer targetLayer = GameLayer.Player_UI)
	{
		DestroyUICamera(ref m_UIRoleCamera);
		m_UIRoleCamera = CreateUICamera("UIRoleCamera", topLeft, bottomRight, ca, camLevel, targetLayer, new Vector3(0f, 1f, 7.3f), 10f);
	}

	public void DestroyUIRoleCamera()
	{
		DestroyUICamera(ref m_UIRoleCamera);
	}

	/// <summary>
	/// Widens the role camera to take in a vehicle, or narrows it back.
	/// </summary>
	public void ChangeRoleCameraField(bool bWide)
	{
		if (m_UIRoleCamera != null)
		{
			m_UIRoleCamera.fieldOfView = bWide ? 14f : 10f;
		}
	}

	public void CreateUIFaceCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca)
	{
		DestroyUICamera(ref m_UIFaceCamera);
		m_UIFaceCamera = CreateUICamera("UIFaceCamera", topLeft, bottomRight, ca, new CameraLevel(CameraLevel.UIPlayer), GameLayer.Player_UI, new Vector3(0f, 1.6f, 2f), 8f);
	}

	public void UpdateUIFaceCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca)
	{
		if (m_UIFaceCamera != null)
		{
			UpdateCameraRect(m_UIFaceCamera, topLeft, bottomRight, ca);
		}
	}

	public void ShowUIFaceCamera()
	{
		if (m_UIFaceCamera != null)
		{
			m_UIFaceCamera.enabled = true;
		}
	}

	public void HideUIFaceCamera()
	{
		if (m_UIFaceCamera != null)
		{
			m_UIFaceCamera.enabled = false;
		}
	}

	public void DestroyUIFaceCamera()
	{
		DestroyUICamera(ref m_UIFaceCamera);
	}

	/// <summary>
	/// A face camera of one of a couple; side (1 or -1) sets which side of the face it looks from.
	/// </summary>
	public void CreateUICoupleFaceCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca, int side, bool bFirst)
	{
		DestroyUICamera(ref m_UICoupleFaceCamera);
		GameLayer layer = bFirst ? GameLayer.Player_UI : GameLayer.Player_UI_Secnod;
		m_UICoupleFaceCamera = CreateUICamera("UICoupleFaceCamera", topLeft, bottomRight, ca, new CameraLevel(CameraLevel.UIPlayer), layer, new Vector3(0.5f * side, 1.6f, 2f), 8f);
	}

	public void DestroyUICoupleFaceCamera()
	{
		DestroyUICamera(ref m_UICoupleFaceCamera);
	}

	public void CreateUIHalfBodyCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca, int angle)
	{
		DestroyUICamera(ref m_UIHalfBodyCamera);
		m_UIHalfBodyCamera = CreateUICamera("UIHalfBodyCamera", topLeft, bottomRight, ca, new CameraLevel(CameraLevel.UIPlayer), GameLayer.Player_UI, new Vector3(0f, 1.3f, 4f), 10f);
		m_UIHalfBodyCamera.transform.localRotation = Quaternion.Euler(0f, angle, 0f);
	}

	public void DestroyUIHalfBodyCamera()
	{
		DestroyUICamera(ref m_UIHalfBodyCamera);
	}

	/// <summary>
	/// Removes the style, the cameras and the object, waiting a frame so running loads end first.
	/// </summary>
	public IEnumerator DestroyPlayer()
	{
		yield return null;
		DestroyPlayerImmediate();
	}

	public void DestroyPlayerImmediate()
	{
		if (m_RoleStyle != null)
		{
			m_RoleStyle.BeRemoved();
		}
		DestroyUICamera(ref m_UIRoleCamera);
		DestroyUICamera(ref m_UIFaceCamera);
		DestroyUICamera(ref m_UICoupleFaceCamera);
		DestroyUICamera(ref m_UIHalfBodyCamera);
		m_bBodyCreated = false;
		Object.Destroy(gameObject);
	}
}
