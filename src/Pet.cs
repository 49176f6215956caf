/*
 * Builds and tears down a pet's scene presence: a logic object with its attributes, a skinned body
 * assembled from per-slot part loaders, title, chat bubble, upgrade effect and optional UI preview
 * cameras. CreatePetLogic makes the GameObject and its PetAttr, and CreatePetPhysics then loads
 * the bone, the materials and the part models, attaches every loaded part to the body's bones and
 * announces OnBodyCreated. Part state is kept in parallel 21-slot arrays indexed by PetCloth_Type
 * and in m_CurClothsMaps, which later calls compare against to reload only changed parts. A
 * handling flag lets a build finish before DestroyPet tears anything down.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Loader;
using LoveDance.Client.Data.Pet;
using LoveDance.Client.Data.StaticData;

/// <summary>
/// Coroutines here advance nested iterators by calling MoveNext themselves and yielding null, so
/// each inner step takes one frame and whatever the inner iterator yields is dropped.
/// </summary>
public class Pet : MonoBehaviour
{
	// 默认材质，用于子部件替换
	private Material m_DefaultBodyMat = null;

	/// <summary>
	/// Currently loaded upgrade effect; CreateEffect replaces it and DestroyPetSync unloads it.
	/// </summary>
	private EffectElemPetUpgrade m_EffectPetUpgrade = null;

	// 根据地形打的标记
	private PlayerMoveType m_PetMoveType;

	/// <summary>
	/// Stored and returned only; nothing in this class reads it.
	/// </summary>
	private MovementMotor m_MovementMotor = null;

	// 人物节点
	private GameObject m_PetBody = null;

	/// <summary>
	/// Found on the instantiated body in the PetBody getter; the attach methods and LoadPetEffect
	/// read its bones, so it must be set before parts or effects are attached.
	/// </summary>
	private PetBone m_PetBone = null;
	/// <summary>
	/// Fetched or added at the start of CreatePetPhysics; CreateTitle parents the title under its
	/// PivotLookCamera.
	/// </summary>
	private PetPivot m_PetPivot = null;

//记录图层
	private GameLayer m_CurrentLayer = GameLayer.Pet;

	// 聊天冒泡
	private PetChatBubble m_PetChatBubble = null;

	// 状态节点
	private PetTitle m_PetTitle = null;

	// 共用逻辑部分
	private PetStyle m_PetStyle = null;
	/// <summary>
	/// Set once by CreatePetLogic; holds the PlayerPet data, owner id, type, quality and upgrade
	/// level read throughout.
	/// </summary>
	private PetAttr m_PetAttr = null;

	// 区分逻辑场景类型
	private PlayerStyleType m_CurStyle = PlayerStyleType.None;

	/// <summary>
	/// True from the first bone load until DestroyPetSync releases it, so a rebuild on the same pet
	/// does not load the bone twice.
	/// </summary>
	private bool m_bInitBone = false;

	/// <summary>
	/// Derived from the DefaultBody renderer bounds in AttachBodyToBone; CreateTitle places the
	/// title above it.
	/// </summary>
	private float m_PetHeight = 0f;

	/// <summary>
	/// Last value given to IsToShow.
	/// </summary>
	private bool m_bToShow = false;
	/// <summary>
	/// Set after all parts are attached; until then RefreshPetLayer does nothing.
	/// </summary>
	private bool m_bBodyCreated = false;

	// 加载标示
	private bool m_bHandling = false;

	// 可更换装扮部件
	private GameObject[] m_arBodyExtra = new GameObject[21];
	/// <summary>
	/// Per-slot child whose name contains "_separate-effect", moved out of the extra part onto the
	/// pet root; destroyed together with its extra.
	/// </summary>
	private GameObject[] m_arBodyExtraSpEffect = new GameObject[21];

	// Body装载器
	private PetBodyLoader[] m_arBodyLoader = new PetBodyLoader[21];

	/// <summary>
	/// Per-slot object list taken from each body loader in AttachBodyToBone.
	/// </summary>
	private List<GameObject>[] m_arBodyRenderList = new List<GameObject>[21];

	//当前宠物的ClothMap
	private Dictionary<PetCloth_Type, PetModelPartInfo> m_CurClothsMaps = new Dictionary<PetCloth_Type, PetModelPartInfo>();

	/// <summary>
	/// Name of the loaded bone asset; the PetBody getter instantiates from it and DestroyPetSync
	/// releases it.
	/// </summary>
	private string m_BoneName = string.Empty;

	/// <summary>
	/// Remembered light-probe setting so renderers attached later get the same value as those
	/// already present.
	/// </summary>
	private bool m_buseLightProb = true;

	/// <summary>
	/// Next key handed out by CreateUIPetCamera; it starts at 1 and only grows, so a destroyed
	/// camera's key is never reused.
	/// </summary>
	private int m_nBaseCameraKey = 1;

	/// <summary>
	/// Layer of the light made for the UI cameras, or NONE when no light is held.
	/// </summary>
	private GameLayer m_petLightLayer = GameLayer.NONE;

	/// <summary>
	/// UI preview cameras by key; the light exists only while this is non-empty.
	/// </summary>
	private Dictionary<int, Camera> m_DicPetCamera = new Dictionary<int, Camera>();

	/// <summary>
	/// Gets the pet body.
	/// </summary>
	/// <value>The pet body.</value>
	public GameObject PetBody
	{
		get
		{
			// Instantiated lazily on first access, so the bone named by m_BoneName must already be
			// loaded by BoneLoader; CreatePetPhysics loads it before setting IsToShow, which is
			// the first access there.
			if (m_PetBody == null)
			{
				m_PetBody = (GameObject)GameObject.Instantiate(BoneLoader.GetPetBone(m_BoneName));
				m_PetBody.transform.parent = this.transform;
				m_PetBody.transform.localPosition = Vector3.zero;
				m_PetBone = m_PetBody.GetComponentInChildren<PetBone>();
			}

			return m_PetBody;
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether this instance is to show.
	/// </summary>
	/// <value><c>true</c> if this instance is to show; otherwise, <c>false</c>.</value>
	public bool IsToShow
	{
		get { return m_bToShow; }
		// Reading PetBody here creates the body if it does not exist yet.
		set
		{
			m_bToShow = value;
			this.PetBody.SetActive(m_bToShow);
		}
	}

	/// <summary>
	/// Gets a value indicating whether this instance is body created.
	/// </summary>
	/// <value><c>true</c> if this instance is body created; otherwise, <c>false</c>.</value>
	public bool BodyCreated
	{
		get { return m_bBodyCreated; }
	}

	/// <summary>
	/// Gets the pet bone.
	/// </summary>
	/// <value>The pet bone.</value>
	public PetBone PetBone
	{
		get { return m_PetBone; }
	}

	/// <summary>
	/// Gets the pet pivot.
	/// </summary>
	/// <value>The pet pivot.</value>
	public PetPivot PetPivot
	{
		get { return m_PetPivot; }
	}

	/// <summary>
	/// Gets the current layer.
	/// </summary>
	/// <value>The current layer.</value>
	public GameLayer CurrentLayer
	{
		get { return m_CurrentLayer; }
	}

	public PetStyle PetStyle
	{
		get { return m_PetStyle; }
	}

	/// <summary>
	/// Gets the pet attribute.
	/// </summary>
	/// <value>The pet attribute.</value>
	public PetAttr PetAttr
	{
		get { return m_PetAttr; }
	}

	/// <summary>
	/// Gets the pet title.
	/// </summary>
	/// <value>The pet title.</value>
	public PetTitle PetTitle
	{
		get { return m_PetTitle; }
	}

	/// <summary>
	/// Gets or sets the type of the player movement.
	/// </summary>
	/// <value>The type of the player movement.</value>
	public PlayerMoveType PetMoveType
	{
		get { return m_PetMoveType; }
		set { m_PetMoveType = value; }
	}

	/// <summary>
	/// Gets or sets the movement motor.
	/// </summary>
	/// <value>The movement motor.</value>
	public MovementMotor MovementMotor
	{
		get { return m_MovementMotor; }
		set { m_MovementMotor = value; }
	}

	/// <summary>
	/// Gets the pet height.
	/// </summary>
	/// <value>The pet height.</value>
	public float PetHeight
	{
		get { return m_PetHeight; }
	}

	public PlayerStyleType CurrentStyle
	{
		get { return m_CurStyle; }
		set
		{
			// Changing the style removes every PetStyle component, calling BeRemoved before each
			// Destroy, then adds the component for the new type; for None or an unlisted type
			// nothing is added and m_PetStyle is left unchanged.
			if (m_CurStyle != value)
			{
				// 销毁原来的逻辑类
				PetStyle[] arStyles = gameObject.GetComponents<PetStyle>();
				if (arStyles != null)
				{
					for (int i = 0; i < arStyles.Length; i++)
					{
						arStyles[i].BeRemoved();
						UnityEngine.Object.Destroy(arStyles[i]);
					}
				}

				// 创建新的逻辑类
				m_CurStyle = value;
				switch (m_CurStyle)
				{
				case PlayerStyleType.World:
					m_PetStyle = gameObject.AddComponent<PetWorldStyle>();
					break;
				case PlayerStyleType.Amusement:
					m_PetStyle = gameObject.AddComponent<PetAmusementStyle>();
					break;
				case PlayerStyleType.Stage:
					m_PetStyle = gameObject.AddComponent<PetStageStyle>();
					break;
				case PlayerStyleType.Room:
					m_PetStyle = gameObject.AddComponent<PetRoomStyle>();
					break;
				case PlayerStyleType.Studio:
					m_PetStyle = gameObject.AddComponent<PetStudioStyle>();
					break;
                case PlayerStyleType.WeddingOut:
                    m_PetStyle = gameObject.AddComponent<PetWeddingOutStyle>();
                    break;
				default:
					break;
				}
			}
			else
			{
				// Same style again: the existing component is looked up and ReAwake is called
				// instead of rebuilding it.
				PetStyle tempStyle = null;
				switch (m_CurStyle)
				{
				case PlayerStyleType.World:
					tempStyle = gameObject.GetComponent<PetWorldStyle>();
					break;
				case PlayerStyleType.Amusement:
					tempStyle = gameObject.GetComponent<PetAmusementStyle>();
					break;
				case PlayerStyleType.Stage:
					tempStyle = gameObject.GetComponent<PetStageStyle>();
					break;
				case PlayerStyleType.Room:
					tempStyle = gameObject.GetComponent<PetRoomStyle>();
					break;
				case PlayerStyleType.Studio:
					tempStyle = gameObject.GetComponent<PetStudioStyle>();
					break;
                case PlayerStyleType.WeddingOut:
                    tempStyle = gameObject.GetComponent<PetWeddingOutStyle>();
                    break;
				default:
					break;
				}

				if (tempStyle != null)
				{
					tempStyle.ReAwake();
				}
			}

			// The bubble is switched on both branches, so any style assignment, even a repeated
			// one, refreshes it.
			if (m_PetChatBubble != null)
			{
				m_PetChatBubble.SwitchChatBubbleWorldType();
			}
		}
	}

	/// <summary>
	/// Creates the pet logic.
	/// </summary>
	/// <returns>The pet logic.</returns>
	/// <param name="playerPet">Player pet.</param>
	/// <param name="nBelongID">N belong I.</param>
	/// <param name="dontDestroyOnLoad">If set to <c>true</c> dont destroy on load.</param>
	public static Pet CreatePetLogic(PlayerPet playerPet, uint nBelongID, bool dontDestroyOnLoad = false)
	{
		// Only the logic object is made here; the body needs a later CreatePetPhysics call.
		if (playerPet == null)
		{
			Debug.LogError("Pet CreatePetLogic, playerPet can not be null.");
			return null;
		}
		// Object name is name_quality_owner; for example "Mimi", quality 2 and owner 1001 give
		// "Mimi_2_1001".
		GameObject gtPetGameObject = new GameObject(playerPet.m_strPetName + "_" + playerPet.m_nPetQlt + "_" + nBelongID.ToString());
		if (dontDestroyOnLoad)
		{
			DontDestroyOnLoad(gtPetGameObject);
		}

		Pet petPhysics = gtPetGameObject.AddComponent<Pet>();
		PetAttr petAttr = gtPetGameObject.AddComponent<PetAttr>();
		petPhysics.m_PetAttr = petAttr;
		petPhysics.m_PetAttr.SerializePetAttr(playerPet, nBelongID, true);

		return petPhysics;
	}

	/// <summary>
	/// Copies the pet.
	/// </summary>
	/// <returns>The pet.</returns>
	/// <param name="srcPet">Source pet.</param>
	public static Pet CopyPetLogic(Pet srcPet)
	{
		if (srcPet == null)
		{
			Debug.LogError("Pet CopyPetLogic, srcPet can no be null.");
			return null;
		}

		// The copy shares the source's PlayerPet and owner id, never survives scene loads, and has
		// no body until CreatePetPhysics is run on it.
		return CreatePetLogic(srcPet.PetAttr.PlayerPet, srcPet.PetAttr.BelongID, false);
	}

    public IEnumerator CreatePetPhysics(bool bVisible, bool bTitled, Dictionary<PetCloth_Type, PetModelPartInfo> clothMap, string modelName, string boneName)
    {
		// Waits one frame at a time until no other build or destroy is running, then takes the
		// handling flag that EndHandling clears at the end.
		while (!BeginHandling())
		{
			yield return null;
		}

		// PetPivot
		m_PetPivot = this.gameObject.GetComponent<PetPivot>();
		if (m_PetPivot == null)
		{
			m_PetPivot = gameObject.AddComponent<PetPivot>();
		}

		// Model
		IEnumerator itor = null;

		// The bone asset is loaded once per pet; a later rebuild with a different boneName keeps
		// the first bone.
		if(!m_bInitBone)
		{
			itor = BoneLoader.LoadPetBone(boneName);
			while(itor.MoveNext())
			{
				yield return null;
			}

			m_bInitBone = true;
			m_BoneName = boneName;
		}

		// set active
		IsToShow = bVisible;

		// Every old part whose info does not Equal the new entry for its type is released,
		// including types absent from the new map; unchanged types are dropped from refreshMap so
		// only new or changed parts are loaded. For example, old {DefaultBody:A, Wing:B} and new
		// {DefaultBody:A, Hip:C} release Wing and load only Hip.
		if(clothMap != null && clothMap.Count > 0)
		{
			Dictionary<PetCloth_Type, PetModelPartInfo> refreshMap = new Dictionary<PetCloth_Type, PetModelPartInfo>(clothMap);

			//检查新旧部件信息是否需要更新资源
			foreach (PetCloth_Type oldItemType in m_CurClothsMaps.Keys)
			{
				PetModelPartInfo oldInfo = m_CurClothsMaps[oldItemType];
			
				if(clothMap.ContainsKey(oldItemType))
				{
					PetModelPartInfo newInfo = clothMap[oldItemType];
					
					if(oldInfo.Equals(newInfo))
					{
						refreshMap.Remove(oldItemType);
						continue;
					}
				}
				
				//解除骨头挂接
				ReleaseModelPart(oldInfo);
			}

			// Stored map is the caller's dictionary itself, not a copy.
			m_CurClothsMaps = clothMap;
		
			foreach (PetCloth_Type itemType in refreshMap.Keys)
			{
				PetModelPartInfo info = clothMap[itemType];
				
				//加载材质和贴图
				if(info.MatMap.Count > 0)
				{
					Dictionary<string, string> matMap = info.MatMap;
					
					foreach (string matName in matMap.Keys)
					{
						string textureName = matMap[matName];
						
						// Texture is loaded before material for each material entry;
						// ReleaseModelPart releases both names from the same MatMap.
						itor = PetLoader.LoadAssetTexture(modelName, textureName, false);
						while (itor.MoveNext())
						{
							yield return null;
						}

						itor = PetLoader.LoadAssetMaterial(modelName, matName, false);
						while (itor.MoveNext())
						{
							yield return null;
						}

						//缓存默认的原始资源引用
						if (itemType == PetCloth_Type.DefaultBody)
						{
							Material mat = PetLoader.GetMainAssetMaterial(matName);
							if(mat != null)
							{
								// The DefaultBody material is cloned so this pet owns its own
								// instance; the previous clone is destroyed first and
								// DestroyPetSync destroys the last one.
								if (m_DefaultBodyMat != null)
								{
									GameObject.Destroy(m_DefaultBodyMat);
									m_DefaultBodyMat = null;
								}
								
								m_DefaultBodyMat = new Material(mat);
								m_DefaultBodyMat.name = mat.name + "(copy)";
								m_DefaultBodyMat.mainTexture = PetLoader.GetMainAssetTexture(textureName);
							}
							else
							{
								Debug.LogError("Pet CreatePetPhysics, Material can not be null." + matName);
							}
						}
					}
				}
				
				//加载身体模型
				AddRoleBody(itemType, GetRoleBodyLoader(info.ModelName, itemType, null, modelName));
			}
		}
		else
		{
			Debug.LogError("CreatePetPhysics failed, No pet cloth.");
		}
		
		
		//等待协程加载完毕
		while (true)
		{
			bool bReady = true;
			foreach (PetBodyLoader bodyLoader in m_arBodyLoader)
			{
				if (null != bodyLoader && !bodyLoader.CheckReady())
				{
					bReady = false;
				}
			}
			if (bReady)
			{
				break;
			}
			yield return null;
		}
		
		//挂接资源到模型骨头
		foreach (PetBodyLoader bodyLoader in m_arBodyLoader)
		{
			AttachToBone(bodyLoader, m_DefaultBodyMat);
		}

		//create title for all type
		if (bTitled)
		{
			// Title and bubble are created after attaching because the title height uses
			// m_PetHeight from the DefaultBody part.
			CreateTitle();

			CreateChatBubble();
		}

		m_bBodyCreated = true;

		// Receivers on this GameObject see the body complete before the upgrade effect is loaded.
		SendMessage("OnBodyCreated", null, SendMessageOptions.DontRequireReceiver);

		//create addition effect
		itor = CreateEffect();
		while (itor.MoveNext())
		{
			yield return null;
		}

		EndHandling();
	}

	/// <summary>
	/// Creates the chat bubble.
	/// </summary>
	public void CreateChatBubble()
	{
		// Made only once; later calls while a bubble exists do nothing.
		if (m_PetChatBubble == null)
		{
			GameObject temp = (GameObject)GameObject.Instantiate(GlobalValue.s_PetChatBubble.gameObject);

			if (temp != null)
			{
				m_PetChatBubble = temp.GetComponent<PetChatBubble>();
				if (m_PetChatBubble != null)
				{
					m_PetChatBubble.CreateChatBubble(this);
				}
			}
		}
	}

	public IEnumerator CreatePetPhysics(bool bVisible = true, bool bTitled = false)
    {
		// Without image info for the type nothing is built; without body-part rows a log entry is
		// written and the build stops.
		PetImageInfo gtImageInfo = PetMgr.GetPetImageInfoByTypeID(this.PetAttr.TypeID);

		if (gtImageInfo != null)
		{
			List<PetBodyPart> gtBodyPartList = PetMgr.GetPetBodyPartInfoByTypeID(this.PetAttr.TypeID, this.PetAttr.Qulity);
			if (null == gtBodyPartList)
			{
				Debug.Log("Pet CreatePetModel, PetBodyPart is NULL , ID = " + this.PetAttr.TypeID + " ,Qlt = " + this.PetAttr.Qulity);
				yield break;
			}

			Dictionary<PetCloth_Type, PetModelPartInfo> cloths = new Dictionary<PetCloth_Type, PetModelPartInfo>();
			// Each body part row becomes one cloth entry keyed by its part id, with ".clh"
			// appended to the model name and the same single material/texture pair from the image
			// info; two rows with the same id would make Dictionary.Add throw.
			for (int i = 0; i < gtBodyPartList.Count; i++)
			{
				PetModelPartInfo info = new PetModelPartInfo();
				info.ClothType = (PetCloth_Type)gtBodyPartList[i].m_nBodyPartID;
				info.ModelName = gtBodyPartList[i].m_strBodyPartModelName + ".clh";

				info.MatMap.Add(gtImageInfo.m_strPetMaterialName, gtImageInfo.m_strPetTextureName);
				cloths.Add(info.ClothType, info);
			}

			IEnumerator itor = CreatePetPhysics(bVisible, bTitled, cloths, gtImageInfo.m_strPetModelName, gtImageInfo.m_strPetBoneName);
			while (itor.MoveNext())
			{
				yield return null;
			}
			// Reapplies the stored layer to the freshly built body and its children.
			RefreshPetLayer(m_CurrentLayer);
		}
	}

	/// <summary>
	/// Sets the current layer.
	/// </summary>
	/// <param name="layer">Layer.</param>
	public void SetCurrentLayer(GameLayer layer)
	{
		// Only stores the layer; RefreshPetLayer applies it.
		m_CurrentLayer = layer;
	}

	/// <summary>
	/// Refreshs the player layer.
	/// </summary>
	/// <param name="layer">Layer.</param>
	public void RefreshPetLayer(GameLayer layer)
	{
		// Before the body is built the call is dropped without storing the layer.
		if (!m_bBodyCreated)
		{
			return;
		}

		SetCurrentLayer(layer);

		CommonFunc.SetLayer(PetBody, m_CurrentLayer, true);
	}

	/// <summary>
	/// Sets the position.
	/// </summary>
	/// <param name="pos">Position.</param>
	public void SetPetPosition(Vector3 pos)
	{
		this.transform.position = pos;
	}

	/// <summary>
	/// Makes a camera that renders only targetLayer into a screen rectangle given by two world
	/// corners seen through ca (Camera.main when null), and returns a key for later refresh or
	/// destroy.
	/// </summary>
	public int CreateUIPetCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca, CameraLevel camLevel, GameLayer targetLayer)
	{
		if (ca == null)
		{
			ca = Camera.main;
		}
		IsToShow = true;

		GameObject gtCameraObject = new GameObject("UIBodyCamera");
		Quaternion newRot = gtCameraObject.transform.localRotation;
		newRot.eulerAngles = new Vector3(168.3f, 0.0f, 180.0f);

		gtCameraObject.transform.parent = this.transform;
		gtCameraObject.transform.localPosition = new Vector3(0.0f, 1.98f, 7.3f);
		gtCameraObject.transform.localRotation = newRot;
		gtCameraObject.transform.localScale = Vector3.zero;

		Camera newCamera = gtCameraObject.AddComponent<Camera>();

		newCamera.clearFlags = CameraClearFlags.Nothing;
		newCamera.depth = ca.depth;
		// Mask holds just the target layer's bit, e.g. layer 9 gives 1 << 9 = 512.
		newCamera.cullingMask = 1 << (int)targetLayer;
		newCamera.fieldOfView = 8.0f;
		newCamera.nearClipPlane = camLevel.Level.x;
		newCamera.farClipPlane = camLevel.Level.y;

		// Rect is in viewport fractions: x from the top-left corner, y from the bottom-right one
		// because screen y grows upward. For a 1000x500 screen with corners at (200,400) and
		// (600,100), the rect is (0.2, 0.2, 0.4, 0.6).
		Vector3 topLeftPos = ca.WorldToScreenPoint(topLeft);
		Vector3 bottomRightPos = ca.WorldToScreenPoint(bottomRight);
		Rect newRect = new Rect(topLeftPos.x / Screen.width, bottomRightPos.y / Screen.height,
			(bottomRightPos.x - topLeftPos.x) / Screen.width, (topLeftPos.y - bottomRightPos.y) / Screen.height);

		if (newRect != newCamera.rect)
		{
			newCamera.rect = newRect;
		}

		CurrentStyle = PlayerStyleType.World;

		// The whole pet hierarchy is moved to targetLayer so only this camera sees it, with
		// GameLayer.Player passed as CommonFunc.SetLayer's extra argument.
		CommonFunc.SetLayer(gameObject, targetLayer, true, GameLayer.Player);

		// Called before this camera is added to the dictionary, so the light is created only for
		// the first camera.
		CreateLight(targetLayer, transform);

		int nGetKey = m_nBaseCameraKey;
		m_DicPetCamera.Add(nGetKey, newCamera);

		m_nBaseCameraKey++;

		// Light probes are turned off on all current renderers while a UI camera is shown;
		// DestroyUIPetCamera turns them back on.
		EnableLightProb(false);

		return nGetKey;
	}

	public void RefreshUIPetCamera(Vector3 topLeft, Vector3 bottomRight, Camera cam, int key)
	{
		// Unknown keys are ignored; the rect uses the same corner-to-viewport formula as
		// CreateUIPetCamera.
		if (m_DicPetCamera.ContainsKey(key))
		{
			Camera cameraTemp = m_DicPetCamera[key];
			Vector3 topLeftPos = cam.WorldToScreenPoint(topLeft);
			Vector3 bottomRightPos = cam.WorldToScreenPoint(bottomRight);
			Rect newRect = new Rect(topLeftPos.x / Screen.width, bottomRightPos.y / Screen.height,
				(bottomRightPos.x - topLeftPos.x) / Screen.width, (topLeftPos.y - bottomRightPos.y) / Screen.height);

			if (newRect != cameraTemp.rect)
			{
				cameraTemp.rect = newRect;
			}
		}
	}

	private void CreateLight(GameLayer gameLayer, Transform parentTrans)
	{
		// One light per pet: skipped when cameras already exist.
		if (m_DicPetCamera.Count != 0)
		{
			return;
		}

		m_petLightLayer = gameLayer;
		PetLightMgr.CreatePetLight(gameLayer);
	}

	private void DestoryLight()
	{
		// Destroys the light only once no camera remains and a light was made.
		if (m_DicPetCamera.Count == 0 && m_petLightLayer != GameLayer.NONE)
		{
			PetLightMgr.DestoryPetLight(m_petLightLayer);
			m_petLightLayer = GameLayer.NONE;
		}
	}

	public Camera GetCameraByKey(int nKey)
	{
		if (m_DicPetCamera.ContainsKey(nKey))
		{
			return m_DicPetCamera[nKey];
		}

		return null;
	}

	public void DestroyUIPetCamera(int nKey)
	{
		// Removes the camera object, drops the light after the last camera, and re-enables light
		// probes.
		if (m_DicPetCamera.ContainsKey(nKey))
		{
			UnityEngine.Object.Destroy(m_DicPetCamera[nKey].gameObject);
			m_DicPetCamera.Remove(nKey);

			DestoryLight();

			EnableLightProb(true);
		}
	}

	/// <summary>
	/// Destroies the pet.
	/// </summary>
	/// <returns>The pet.</returns>
	public IEnumerator DestroyPet()
	{
		// Waits for any build in progress to finish so parts are not released while they are still
		// loading.
		while (m_bHandling)
		{
			yield return null;
		}
		DestroyPetSync();
	}
	
	/// <summary>
	/// Destroies the pet sync.
	/// </summary>
	public void DestroyPetSync()
	{
		if (m_bInitBone)
		{
			BoneLoader.ReleasePetBone(m_BoneName);

			m_bInitBone = false;
			m_BoneName = string.Empty;
		}

		// Iterates over a copy because DestroyUIPetCamera removes entries from m_DicPetCamera, and
		// changing a dictionary during its own enumeration throws.
		Dictionary<int, Camera> camMapTemp = new Dictionary<int, Camera>(m_DicPetCamera);
		foreach (int key in camMapTemp.Keys)
		{
			DestroyUIPetCamera(key);
		}
		m_DicPetCamera.Clear();
		camMapTemp.Clear();
		
		//release material
		if (m_DefaultBodyMat != null)
		{
			GameObject.Destroy(m_DefaultBodyMat);
			m_DefaultBodyMat = null;
		}

		//解绑挂接和解绑资源
		foreach (PetCloth_Type itemType in m_CurClothsMaps.Keys)
		{
			PetModelPartInfo info = m_CurClothsMaps[itemType];
			
			//解除骨头挂接
			ReleaseModelPart(info);
		}

		m_CurClothsMaps.Clear();

		//clear handler
		CurrentStyle = PlayerStyleType.None;

		UnloadPetEffect(m_EffectPetUpgrade);

		// Object.Destroy is deferred to the end of the frame, so this component still runs until
		// then.
		UnityEngine.Object.Destroy(this.gameObject);
	}

	/// <summary>
	/// Enables the light prob.
	/// </summary>
	/// <param name="bEnable">If set to <c>true</c> b enable.</param>
	public void EnableLightProb(bool bEnable)
	{
		// Includes inactive renderers; the value is remembered so parts attached later follow it.
		SkinnedMeshRenderer[] arRenderers = this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		
		foreach (SkinnedMeshRenderer tempRender in arRenderers)
		{
			tempRender.useLightProbes = bEnable;
		}

		m_buseLightProb = bEnable;
	}

	/// <summary>
	/// Gets the body extra.
	/// </summary>
	/// <returns>The body extra.</returns>
	/// <param name="itemClothType">Item type.</param>
	public GameObject GetBodyExtra(PetCloth_Type itemClothType)
	{
		// Valid slots are 0 to 20, the size of the part arrays; anything else returns null.
		if ((int)itemClothType < 21 && (int)itemClothType > (-1))
		{
			return m_arBodyExtra[(int)itemClothType];
		}
		else
		{
			return null;
		}
	}

	public void RefreshPetName(string newName)
	{
		if (PetAttr != null)
		{
			// Updates the stored name, then the title if one exists, marking it as main when the
			// owner is the local main player.
			PetAttr.RefreshPetName(newName);

			if (m_PetTitle != null)
			{
				bool isMain = false;
				if (CommonLogicData.IsMainPlayer(PetAttr.BelongID))
				{
					isMain = true;
				}

				m_PetTitle.SetPlayerName(PetAttr.PetName, isMain);
			}
		}
	}

	/// <summary>
	/// Creates the title.
	/// </summary>
	private void CreateTitle()
	{
		// Created once; needs m_PetPivot from CreatePetPhysics and m_PetHeight from the
		// DefaultBody part.
		if (m_PetTitle == null)
		{
			GameObject gtInstance = (GameObject)GameObject.Instantiate(GlobalValue.s_PetTitle.gameObject);
			PetTitle gtPlayerTitle = gtInstance.GetComponent<PetTitle>();
			if (gtPlayerTitle != null)
			{
				m_PetTitle = gtPlayerTitle;
				m_PetTitle.m_OwnPet = this;
				gtInstance.layer = (int)GameLayer.UIGame;
				gtInstance.transform.parent = this.PetPivot.PivotLookCamera;
				gtInstance.transform.localRotation = GlobalValue.s_PetTitle.transform.localRotation;
				// Sits 0.14 above the body height, e.g. height 0.8 gives local y 0.94.
				gtInstance.transform.localPosition = new Vector3(0.0f, m_PetHeight + 0.14f, 0.0f);

				bool isMain = false;
				if (CommonLogicData.IsMainPlayer(PetAttr.BelongID))
				{
					isMain = true;
				}
				
				m_PetTitle.SetPlayerName(PetAttr.PetName, isMain);
			}
		}
	}

	public void SwitchChatBubbleWorldType()
	{
		if (m_PetChatBubble != null)
		{
			m_PetChatBubble.SwitchChatBubbleWorldType();
		}
	}

	/// <summary>
	/// Creates the effect.
	/// </summary>
	/// <returns>The effect.</returns>
	private IEnumerator CreateEffect()
	{
		IEnumerator itor = null;
		
		//Destroy addtion effect first
		UnloadPetEffect(m_EffectPetUpgrade);
		m_EffectPetUpgrade = null;

		//upgrade
		if(PetAttr != null && PetAttr.Upgrade > 0)
		{
			itor = LoadPetUpgradeEffect();
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
	}

	private IEnumerator LoadPetUpgradeEffect()
	{
		if (PetAttr != null && PetAttr.Upgrade > 0)
		{
			EffectElemPetUpgrade tempNewEffect = new EffectElemPetUpgrade();
			tempNewEffect.m_nUpgrade = PetAttr.Upgrade;
			tempNewEffect.EffectName = PetMgr.GetPetUpgradeEffectName(PetAttr.Upgrade);

			// Returns early when the held effect has the same level and name, so it is not
			// reloaded.
			if (m_EffectPetUpgrade != null && m_EffectPetUpgrade.m_nUpgrade == tempNewEffect.m_nUpgrade &&
				m_EffectPetUpgrade.EffectName != null && m_EffectPetUpgrade.EffectName.Equals(tempNewEffect.EffectName))
			{
				yield break;
			}
			
			if (m_EffectPetUpgrade != null)
			{
				EffectElemPetUpgrade tempOldEffect = m_EffectPetUpgrade;
				m_EffectPetUpgrade = null;
				
				UnloadPetEffect(tempOldEffect);
			}
			
			// The new effect becomes current only after its load has run to the end.
			IEnumerator itor = LoadPetEffect(tempNewEffect);
			while (itor.MoveNext())
			{
				yield return null;
			}

			m_EffectPetUpgrade = tempNewEffect;
		}
	}

	/// <summary>
	/// Loads the addtion effect.
	/// </summary>
	/// <returns>The addtion effect.</returns>
	/// <param name="newEffect">New effect.</param>
	private IEnumerator LoadPetEffect(EffectBase newEffect)
	{
		// An empty effect name leaves the effect without objects; a missing asset is logged and
		// nothing is attached.
		if (!string.IsNullOrEmpty(newEffect.EffectName))
		{
			IEnumerator itor = EffectLoader.LoadEffectSync(newEffect.EffectName);
			while (itor.MoveNext())
			{
				yield return null;
			}
			
			GameObject tempEffectAsset = EffectLoader.GetEffectSource(newEffect.EffectName);
			if (tempEffectAsset != null)
			{
				newEffect.EffectMain = (GameObject)GameObject.Instantiate(tempEffectAsset);
				// Effect hangs from the root bone at its origin with world rotation reset, on the
				// pet's current layer.
				newEffect.EffectMain.transform.parent = PetBone.m_RootBone.transform;
				newEffect.EffectMain.transform.localPosition = Vector3.zero;
				newEffect.EffectMain.transform.rotation = Quaternion.identity;
                CommonFunc.SetLayer(newEffect.EffectMain, m_CurrentLayer, true);
			}
			else
			{
				Debug.LogError("Pet Effect not Exist! Effect Name : " + newEffect.EffectName);
			}
		}
	}

	/// <summary>
	/// Unloads the addtion effect.
	/// </summary>
	/// <param name="oldEffect">Old effect.</param>
	private void UnloadPetEffect(EffectBase oldEffect)
	{
		if (oldEffect != null)
		{
			// Main and aux objects are unparented before Destroy so they leave the pet's hierarchy
			// at once, then the loader's reference to the effect name is released.
			if (!string.IsNullOrEmpty(oldEffect.EffectName))
			{
				if (oldEffect.EffectMain != null)
				{
					oldEffect.EffectMain.transform.parent = null;
					UnityEngine.Object.Destroy(oldEffect.EffectMain);
				}
				if (oldEffect.EffectAux != null)
				{
					oldEffect.EffectAux.transform.parent = null;
					UnityEngine.Object.Destroy(oldEffect.EffectAux);
				}
				EffectLoader.ReleaseEffect(oldEffect.EffectName);
			}
			oldEffect = null;
		}
	}

	/// <summary>
	/// Attachs the body to bone.
	/// </summary>
	/// <param name="bodyLoader">Body loader.</param>
	/// <param name="replaceMat">Replace mat.</param>
	private void AttachToBone(PetBodyLoader bodyLoader, Material replaceMat)
	{
		if (bodyLoader == null)
		{
			return;
		}
		
		// Parts are routed by resource-name prefix: the listed prefixes are rigid extras hung from
		// a named bone with per-slot offsets, and every other name is treated as skinned body
		// meshes.
		string resName = bodyLoader.ResuceName;
		if (resName.StartsWith("wing_"))
		{
			AttachExtraToBone(bodyLoader, PetBone.m_BackBone, PetBone.WingOffsetPos, PetBone.WingOffsetRot);
		}
		else if (resName.StartsWith("hip_"))
		{
			AttachExtraToBone(bodyLoader, PetBone.m_TailBone, PetBone.HipOffsetPos, PetBone.HipOffsetRot);
		}
		else if (resName.StartsWith("lefthand_"))
		{
			AttachExtraToBone(bodyLoader, PetBone.m_LeftHandBone, PetBone.LeftHandOffsetPos, PetBone.LeftHandOffsetRot);
		}
		else if (resName.StartsWith("righthand_"))
		{
			AttachExtraToBone(bodyLoader, PetBone.m_RightHandBone, PetBone.RightHandOffsetPos, PetBone.RightHandOffsetRot);
		}
		else if (resName.StartsWith("shoulders_"))
		{
			int boneIndex = 0;
			// The bone index comes from the last two characters of the name without ".clh": 'r' as the next to
			// last adds 2, a final '2' adds 1. So a name ending "l1" gives 0, "l2" gives 1, "r1"
			// gives 2, "r2" gives 3. The name needs at least two characters.
			string partName = resName.Replace(".clh", string.Empty);
			if (partName[partName.Length - 2] == 'r')
			{
				boneIndex = 2;
			}
			
			if (partName[partName.Length - 1] == '2')
			{
				boneIndex++;
			}
			AttachExtraToBone(bodyLoader, PetBone.m_ShoulderBone[boneIndex], PetBone.ShoulderOffsetPos[boneIndex], PetBone.ShoulderOffsetRot[boneIndex]);
		}
		else if (resName.StartsWith("leftear_"))
		{
			AttachExtraToBone(bodyLoader, PetBone.m_LeftEarBone, PetBone.LeftEarOffsetPos, PetBone.LeftEarOffsetRot);
		}
		else if (resName.StartsWith("rightear_"))
		{
			AttachExtraToBone(bodyLoader, PetBone.m_RightEarBone, PetBone.RightEarOffsetPos, PetBone.RightEarOffsetRot);
		}
		else
		{
			AttachBodyToBone(bodyLoader, replaceMat);
		}
	}

	/// <summary>
	/// Attachs the body to bone.
	/// </summary>
	/// <param name="bodyLoader">Body loader.</param>
	/// <param name="replaceMat">Replace mat.</param>
	private void AttachBodyToBone(PetBodyLoader bodyLoader, Material replaceMat)
	{
		if (bodyLoader == null)
		{
			return;
		}
		
		// Used as the world rotation for every attached skinned renderer.
		Quaternion quatTemp = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
		
		//获取骨骼名称
		List<string[]> boneNames = new List<string[]>();
		// Bone names come as StringHolder items, one string array per renderer object; null items
		// are skipped.
		List<object> boneNameList = bodyLoader.GetBoneNames;
		if (null != boneNameList)
		{
			foreach (object objItem in boneNameList)
			{
				if (null != objItem)
				{
					StringHolder stringObj = (StringHolder)objItem;
					boneNames.Add(stringObj.content);
				}
			}
		}
		
		List<GameObject> mainObjectItem = bodyLoader.GetMainGameObject;
		
		//保存加载的资源
		m_arBodyRenderList[(int)bodyLoader.ClothType] = mainObjectItem;
		int nBoneName = 0;
		for (int mItem = 0; mItem < mainObjectItem.Count; mItem++)
		{
			// Objects with a renderer are treated as skinned meshes (the cast throws for any other
			// renderer type); objects without one are parented to the body bone of the same name.
			GameObject main = mainObjectItem[mItem];
			if (main.renderer != null)
			{
				SkinnedMeshRenderer skinnedRender = (SkinnedMeshRenderer)main.renderer;
				if (skinnedRender.sharedMesh != null)
				{
					skinnedRender.transform.parent = PetBody.transform;
					skinnedRender.transform.localPosition = Vector3.zero;
					skinnedRender.transform.rotation = quatTemp;
					skinnedRender.updateWhenOffscreen = true;
					skinnedRender.useLightProbes = m_buseLightProb;
					skinnedRender.gameObject.layer = (int)m_CurrentLayer;
					// Every renderer gets the replacement material, the cloned DefaultBody
					// material when CreatePetPhysics is the caller.
					skinnedRender.material = replaceMat;
					
					if (bodyLoader.ClothType == PetCloth_Type.DefaultBody)
					{
						Bounds tempBouns = skinnedRender.bounds;
						
						// Height is twice the z extent of the DefaultBody bounds, e.g. extents.z
						// 0.4 gives 0.8.
						m_PetHeight = tempBouns.extents.z * 2.0f;
					}
					
					if (mItem < boneNames.Count && (null != boneNames[mItem]))
					{
						List<Transform> tfLstTemp = new List<Transform>();
						foreach (string strBoneName in boneNames[nBoneName])
						{
							Transform tfBone = PetBody.transform.Find(strBoneName);
							if (tfBone != null)
							{
								tfLstTemp.Add(tfBone);
							}
						}
						if (tfLstTemp.Count > 0)
						{
							skinnedRender.bones = tfLstTemp.ToArray();
						}
					}
				}
				else
				{
					// A renderer without a mesh is kept under the body but deactivated.
					skinnedRender.transform.parent = PetBody.transform;
					skinnedRender.gameObject.SetActive(false);
				}
				// Counts only objects with a renderer, so the bone-name list lines up with
				// renderers and not with all objects.
				nBoneName++;
			}
			else
			{
				//get the bone transform
				Transform tfBone = PetBody.transform.Find(main.name);
				if (tfBone != null)
				{
					main.transform.parent = tfBone;
					main.transform.localPosition = Vector3.zero;
					main.transform.localRotation = Quaternion.Euler(Vector3.zero);
					main.transform.localScale = Vector3.one;
					
					CommonFunc.SetLayer(main, m_CurrentLayer, true);
				}
			}
		}
	}

	/// <summary>
	/// Attachs the extra to bone.
	/// </summary>
	/// <param name="bodyLoader">Body loader.</param>
	/// <param name="bone">Bone.</param>
	/// <param name="offsetPos">Offset position.</param>
	/// <param name="offsetRot">Offset rot.</param>
	private void AttachExtraToBone(PetBodyLoader bodyLoader, Transform bone, Vector3 offsetPos, Vector3 offsetRot)
	{
		if (bodyLoader == null)
		{
			return;
		}

		//移除旧部件
		DettachExtraFromBone(bodyLoader.ClothType);

		GameObject resExtraObject = bodyLoader.GetExtraGameObject;
		resExtraObject.name = bodyLoader.ResuceName.Replace(".clh", string.Empty);
		m_arBodyExtra[(int)bodyLoader.ClothType] = resExtraObject;
		
		if (resExtraObject.animation != null)
		{
			// An extra with an Animation component loops its default clip.
			resExtraObject.animation.wrapMode = WrapMode.Loop;
			resExtraObject.animation.Play();
		}
		
		// Transform.parent keeps the child's world pose, so the bone is posed temporarily to make
		// the part's resulting local offset from offsetPos and offsetRot; the bone's own pose is
		// saved here and restored at the end.
		Vector3 tempPos = bone.position;
		Quaternion tempQuat = bone.rotation;
		bone.position = offsetPos + this.transform.position;
		bone.rotation = Quaternion.Euler(Vector3.zero);

		//Atach this to the equip bone.
		resExtraObject.transform.parent = bone;
		
		CommonFunc.SetLayer(resExtraObject, m_CurrentLayer, true);
		
		SkinnedMeshRenderer[] arRenderers = resExtraObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		foreach (SkinnedMeshRenderer tempRender in arRenderers)
		{
			tempRender.useLightProbes = m_buseLightProb;
			tempRender.updateWhenOffscreen = true;
		}
		
		//Separate object
		GameObject separatedObject = null;
		// The first direct child whose name contains "_separate-effect" is reparented to the pet
		// root, so it follows the pet and not the bone.
		foreach (Transform item in resExtraObject.transform)
		{
			if (item.name.Contains("_separate-effect"))
			{
				separatedObject = item.gameObject;
				break;
			}
		}
		if (separatedObject != null)
		{
			m_arBodyExtraSpEffect[(int)bodyLoader.ClothType] = separatedObject;
			separatedObject.transform.parent = this.gameObject.transform;
		}
		
		//Detach, so It can run auto.
		resExtraObject.transform.parent = null;
		
		bone.position = offsetPos;
		bone.rotation = Quaternion.Euler(offsetRot);
		resExtraObject.transform.parent = bone;
		
		bone.position = tempPos;
		bone.rotation = tempQuat;
	}

	/// <summary>
	/// Dettachs from bone.
	/// </summary>
	/// <param name="clothType">Cloth type.</param>
	private void DettachFromBone(PetCloth_Type clothType)
	{
		PetBodyLoader bodyLoader = m_arBodyLoader[(int)clothType];
		
		// Only parts with one of the extra prefixes are removed here; for other names nothing is
		// done in this method.
		if (bodyLoader != null)
		{
			string resName = bodyLoader.ResuceName;
			if (resName.StartsWith("wing_"))
			{
				DettachExtraFromBone(clothType);
			}
			else if (resName.StartsWith("hip_"))
			{
				DettachExtraFromBone(clothType);
			}
			else if (resName.StartsWith("lefthand_"))
			{
				DettachExtraFromBone(clothType);
			}
			else if (resName.StartsWith("righthand_"))
			{
				DettachExtraFromBone(clothType);
			}
			else if (resName.StartsWith("shoulders_"))
			{
				DettachExtraFromBone(clothType);
			}
			else if (resName.StartsWith("leftear_"))
			{
				DettachExtraFromBone(clothType);
			}
			else if (resName.StartsWith("rightear_"))
			{
				DettachExtraFromBone(clothType);
			}
		}
	}

	/// <summary>
	/// Dettachs the extra from bone.
	/// </summary>
	/// <param name="clothType">Cloth type.</param>
	private void DettachExtraFromBone(PetCloth_Type clothType)
	{
		// The separated effect is only looked at when the slot has an extra.
		if (m_arBodyExtra[(int)clothType] != null)
		{
			GameObject temp = m_arBodyExtra[(int)clothType];
			m_arBodyExtra[(int)clothType] = null;
			
			UnityEngine.Object.Destroy(temp);
			
			GameObject tempSp = m_arBodyExtraSpEffect[(int)clothType];
			m_arBodyExtraSpEffect[(int)clothType] = null;
			
			if (tempSp != null)
			{
				UnityEngine.Object.Destroy(tempSp);
			}
		}
	}

	/// <summary>
	/// Releases the body loader.
	/// </summary>
	/// <param name="partType">Part type.</param>
	private void ReleaseBodyLoader(PetCloth_Type partType)
	{
		// Clearing the slot lets AddRoleBody store a new loader for this type.
		int nPartIndex = (int)(partType);
		if (m_arBodyLoader[nPartIndex] != null)
		{
			m_arBodyLoader[nPartIndex].Release();
			m_arBodyLoader[nPartIndex] = null;
		}
	}

	private void ReleaseModelPart(PetModelPartInfo info)
	{
		// Order is detach from the bone, release the loader, then release each texture and
		// material name loaded for the part in CreatePetPhysics.
		if(info != null)
		{
			PetCloth_Type itemType = info.ClothType;
			
			//移除骨头挂接节点
			DettachFromBone(itemType);
			
			//移除装载器
			ReleaseBodyLoader(itemType);

			foreach (string matName in info.MatMap.Keys)
			{
				string textureName = info.MatMap[matName];
				
				PetLoader.ReleaseTextureAsset(textureName);
				PetLoader.ReleaseMaterialAsset(matName);
			}
		}
		else
		{
			Debug.LogError("Pet ReleaseModelPart failed. PetModelPartInfo can not be null.");
		}
	}

	/// <summary>
	/// Adds the role body.
	/// </summary>
	/// <returns><c>true</c>, if role body was added, <c>false</c> otherwise.</returns>
	/// <param name="part">Part.</param>
	/// <param name="bodyLoader">Body loader.</param>
	private bool AddRoleBody(PetCloth_Type part, PetBodyLoader bodyLoader)
	{
		// Stores only in range 0 to 20 and only into an empty slot; otherwise it returns false and
		// the loader is not kept.
		if (bodyLoader != null && (int)part > (-1) && (int)part < 21)
		{
			if (m_arBodyLoader[(int)part] == null)
			{
				m_arBodyLoader[(int)part] = bodyLoader;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 获取部件装载器
	/// </summary>
	/// <param name="strFileName">File name.</param>
	/// <param name="Type">Type.</param>
    /// <param name="excludeTypes">Exclude types.</param>
	/// <param name="modelName">Model name.</param>
	private PetBodyLoader GetRoleBodyLoader(string strFileName, PetCloth_Type Type, PetCloth_Type[] excludeTypes, string modelName)
	{
		// Part files are looked up under CommonValue.PetChildDir plus the model name and a
		// trailing slash.
		return PetBodyLoader.GetPetBodyLoader(strFileName, Type, excludeTypes, CommonValue.PetChildDir + modelName + "/");
	}

	/// <summary>
	/// Begins the handling out model.
	/// </summary>
	private bool BeginHandling()
	{
		// Coroutines run on Unity's main thread, so checking and setting the flag in one call
		// means only the first waiter to run after release takes it.
		if (m_bHandling)
		{
			return false;
		}
		
		m_bHandling = true;
		return true;
	}

	/// <summary>
	/// Ends the handling out model.
	/// </summary>
	private void EndHandling()
	{
		// Clears the flag so waiting CreatePetPhysics or DestroyPet calls can go on.
		m_bHandling = false;
	}
}
