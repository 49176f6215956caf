/*
 * Runs a pet library page that pages through the pets of one attribute type, shows how many of
 * that type are active, shows details of a clicked pet and renders that pet as a 3D model.
 * InitPetList first asks PetData whether the library ID list is loaded. If it is not, it sends a
 * request and returns. The reply only refreshes the list control, and a separate
 * MSG_S2C_Pet_GetPetLibraryRes message re-runs InitPetList with the page and type stored in
 * fields. Clicking a pet fills the info panel and restarts a coroutine that destroys the previous
 * model and builds a new one with its own UI camera. The model and its camera key are shared by
 * that coroutine and both delete methods, which reset them together.
 */
using UnityEngine;
using LoveDance.Client.Logic;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Common;

public class Pet_Library : NetMonoBehaviour {

    #region SerializeField
    [SerializeField]
    private Pet_LibraryList m_PetLibraryList;

    [SerializeField]
    private Pet_LibraryInfo m_PetLibraryInfo;

    [SerializeField]
    private TabCtrl_ArrowType m_TabCtrl;

    [SerializeField]
    private UIDraggablePanel m_DragPanel;

    [SerializeField]
    private UILabel m_txtPage;

    [SerializeField]
    private UISlider m_ProcessBar;

    /// <summary>
    /// Items per page, used as the divisor in MathMaxPage, so it must be non-zero.
    /// </summary>
    [SerializeField]
    private int m_nItemCount;

    [SerializeField]
    private Camera m_showCamera;

    [SerializeField]
    private PetScrutinizeControl m_petViewCtrl;

    //pet view follower
    [SerializeField]
    private Transform m_petViewTopLeft;

    [SerializeField]
    private Transform m_petViewBtmRight;

    [SerializeField]
    private UISprite m_modelLoadingAni;

    [SerializeField]
    private BoxCollider m_modelLoadingBlock;

    #endregion

    #region ClassField
    /// <summary>
    /// Kept with m_curPetAttType so OnMsg_GetLibraryPetList can replay InitPetList with the last
    /// requested page and type.
    /// </summary>
    private int m_nCurPage;
    private int m_nMaxPage;
    private Pet m_petModel;
    /// <summary>
    /// Key returned by CreateUIPetCamera and needed to destroy that camera; it is 0 whenever no
    /// model exists.
    /// </summary>
    private int m_nPetCameraKey;
    private byte m_curPetAttType;
    #endregion

    public int MaxPage
    {
        get
        {
            return m_nMaxPage;
        }
    }

    public int ItemCount
    {
        get
        {
            return m_nItemCount;
        }
    }

    #region method
    // Use this for initialization
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_Pet_GetPetLibraryTypeListRes, OnMsg_GetLibraryBaseInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_Pet_GetPetLibraryRes, OnMsg_GetLibraryPetList);
    }

    public void InitPetList(int nPage, byte petAttType)
    {
        // set pet info data
        m_nCurPage = nPage;
        m_curPetAttType = petAttType;
        // Without the ID list nothing is built and m_nMaxPage keeps its old value; the list is
        // filled only when OnMsg_GetLibraryPetList calls back in.
        if (!PetData.CheckHasLibraryIDList())
        {
            GameMsg_C2S_GetPetLibraryTypeList msgGetLibraryBase = new GameMsg_C2S_GetPetLibraryTypeList();
            msgGetLibraryBase.m_nRoleID = CommonLogicData.MainPlayerID;
            NetworkMgr.SendMsg(msgGetLibraryBase);
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_Pet_GetPetLibraryTypeListRes);
            //wait until get res
            return;
        }

        // set list
        m_nMaxPage = MathMaxPage(petAttType);
        m_PetLibraryList.InitLibrary(nPage, petAttType);

        // init percent
        float nTotalCount = PetData.GetPetCountByAtt(petAttType);
        // Both counts are held as floats so the division is not integer division; 3 active of 8
        // gives 0.375. The zero check prevents 0/0, which would give NaN.
        float nActiveCount = PetData.GetPetActiveCountByAtt(petAttType);
        if (nTotalCount == 0)
        {
            this.SetPercent(0);
        }
        else
        {
            this.SetPercent(nActiveCount / nTotalCount);
        }
    }

    void OnMsg_GetLibraryBaseInfo(GameMsgBase msg)
    {
        m_PetLibraryList.RefreshPetList();
    }

    void OnMsg_GetLibraryPetList(GameMsgBase msg)
    {
        InitPetList(m_nCurPage, m_curPetAttType);
    }

    public void ChangeTabItem(byte petType)
    {
        // Switching tabs always starts again at the first page.
        m_nCurPage = 0;
        InitPetList(m_nCurPage, petType);
    }

    public void OnClick_ScrollLeft()
    {
        m_DragPanel.Scroll(-0.2f);
    }

    public void OnClick_ScrollRight()
    {
        m_DragPanel.Scroll(0.2f);
    }

    public void OnClick_PetItem(PetBaseInfo petInfo, byte nQulity)
    {
        if (petInfo == null)
        {
            Debug.LogError("Pet_Library OnClick_PetItem, petInfo ==  NULL");
            return;
        }
        // A quality above the pet's own quality, or a pet ID of 0, leaves the info panel showing
        // placeholders, but the 3D view is still built from petInfo with the requested quality.
        if (nQulity > petInfo.m_nPetQuality || petInfo.m_nPetID == 0)
        {
            m_PetLibraryInfo.Init(null, 0);
        }
        else
        {
            m_PetLibraryInfo.Init(petInfo, nQulity);
        }
        //create 3d pet view
        PlayerPet playerPet = PlayerPet.CopyFrom(petInfo);
        playerPet.m_nPetQlt = nQulity;
        CreatePet3DView(playerPet);
    }

    /// <summary>
    /// 设置当前页显示
    /// </summary>
    public void SetPage(int nCurPage ) 
    {
        // The page index is zero-based and is shown one-based: index 0 with 3 pages shows "1/3".
        m_txtPage.text = (nCurPage + 1) + "/" + m_nMaxPage;
    }

    private void SetPercent(float nPercent) 
    {
        m_ProcessBar.sliderValue = nPercent;
    }

    public int MathMaxPage(byte petAttType)
    {
        int nCount = PetData.GetPetCountByAtt(petAttType);
        // Equals count / itemCount + 1 in integer arithmetic: 9 pets at 5 per page gives 14/5 = 2,
        // 10 pets gives 15/5 = 3, and 0 pets gives 1. An exact multiple therefore yields one page
        // more than count / itemCount.
        nCount = (nCount + m_nItemCount) / m_nItemCount;
        return nCount;
    }

    public void CreatePet3DView(PlayerPet playerPet)
    {
        // The coroutine is stopped and started by name, which is required for StopCoroutine to
        // find it, so a quick second click cancels the first build.
        StopCoroutine("CreatePetModel");
        StartCoroutine("CreatePetModel", playerPet);
    }

    public IEnumerator DeletePetModel()
    {
        if (m_petModel != null)
        {
            m_petModel.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;
            // The inner enumerator is stepped once per frame, and its yielded values are ignored.
            // The field is cleared only after destruction finishes.
            IEnumerator itor = m_petModel.DestroyPet();
            while (itor.MoveNext()) { yield return null; }
            m_petModel = null;
        }
    }

    public void DeletePetModelSync()
    {
        if (m_petModel != null)
        {
            m_petModel.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;
            m_petModel.DestroyPetSync();
            m_petModel = null;
        }
    }

    /// <summary>
    /// Loading stays on from the start until the model, its camera and the view control are all set
    /// up.
    /// </summary>
    private IEnumerator CreatePetModel(PlayerPet playerPet)
    {
        //loading flash
        Loading = true;
        //destroy last pet model first
        DeletePetModelSync();
        //create new pet model
        m_petModel = Pet.CreatePetLogic(playerPet, CommonLogicData.MainPlayerID, false);
        // Physics creation is stepped one frame at a time before the UI camera is created for the
        // model.
        IEnumerator itor = m_petModel.CreatePetPhysics(true, false);
        while (itor.MoveNext()) { yield return null; }
        //pet ui camera actually created
        m_nPetCameraKey = m_petModel.CreateUIPetCamera(m_petViewTopLeft.position,
            m_petViewBtmRight.position, m_showCamera,
            new CameraLevel(CameraLevel.Default), GameLayer.Pet);

        //pet actually locate at here
        m_petModel.transform.localPosition = new Vector3(0, -3600, 0);

        //pass camera key and pet obj to pet 3d view controller
        m_petViewCtrl.InitControl(m_petModel, m_nPetCameraKey);
        //close flash
        Loading = false;
    }

    public void ClearLibrary()
    {
        if (m_TabCtrl!=null)
        {
            m_TabCtrl.ResetArrowTo(0);
        }
        else
        {
            UnityEngine.Debug.LogError("Pet_Library ClearLibrary, m_TabCtrl can not be null.");
        }
        PetData.ClearEmptyInfoInLibraryList();
        // Deletion runs on the shared MainCoroutine runner rather than on this component.
        MainCoroutine.mainCoroutine.StartCoroutine(DeletePetModel());
    }

    /// <summary>
    /// Write-only. It shows or hides both the loading animation and the collider block, and skips
    /// either one if it is unassigned.
    /// </summary>
    public bool Loading
    {
        set
        {
            if (m_modelLoadingAni!=null)
            {
                m_modelLoadingAni.gameObject.SetActive(value);
            }
            if (m_modelLoadingBlock!=null)
            {
                m_modelLoadingBlock.gameObject.SetActive(value);
            }
        }
    }
    #endregion
}
