/*
 * Runs a skill window that lets the player pick a pet and switch between a training panel and a
 * reset panel while showing the pet's 3D model. On show it takes the currently carried pet, hides
 * the rule and pet list panels and selects the training tab. The pet list calls RequestChangePet,
 * which swaps the pet, rebuilds the model and reinitialises whichever panel is active. ShowPet and
 * HidePet share the model and its camera key. Both clear the model field before destruction
 * starts, so a second call does not destroy the same model again.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;

public class Pet_SkillWnd : UIWnd {
    
    #region SerializeField
    [SerializeField]
    private Pet_PetInfoListControl m_PetListControl;
    [SerializeField]
    private Pet_SkillRule m_SkillRule;
    [SerializeField]
    private Pet_SkillTrainingControl m_SkillTrainingControl;
    [SerializeField]
    private Pet_SkillResetControl m_SkillResetControl;
    [SerializeField]
    private UICheckboxExtern m_CheckboxSkillTraining;
    [SerializeField]
    private GameObject m_GoChoosePetTips;
    [SerializeField]
    private Transform m_TransTopLeft;
    [SerializeField]
    private Transform m_TransButtomRight;
    [SerializeField]
    private Camera m_Camera;
    [SerializeField]
    private PetScrutinizeControl m_PetScrutinizeControl;
    #endregion
    
    #region ClassField
    /// <summary>
    /// Records the active tab so RequestChangePet knows which panel to reinitialise.
    /// </summary>
    private SkillOperation m_SkillOpration;
    private int m_nPetCameraKey;
    private Pet m_PetModel;
    
    private PetBaseInfo m_PetInfo;
    #endregion
    
    private enum SkillOperation {
        SkillTraining = 0,
        SkillReset = 1,
    }
    
    #region method
    public override void OnShowWnd(WndData wndData) {
        m_SkillRule.SetRule(PetData.m_strPetSkillRule);
        m_SkillRule.gameObject.SetActive(false);
        m_PetListControl.gameObject.SetActive(false);
        // With no carried pet, the choose-pet hint is shown and no model is built.
        m_PetInfo = PetData.m_PetInfoCurrentCarry;
        if (m_PetInfo != null) {
            m_GoChoosePetTips.SetActive(false);
            StopCoroutine("ShowPet");
            StartCoroutine("ShowPet");
        }
        else {
            m_GoChoosePetTips.SetActive(true);
        }
        // If the box is already checked, the handler is called directly; otherwise the box is
        // checked instead.
        if (m_CheckboxSkillTraining.isChecked) {
            OnCheckSkillTraining(true);
        }
        else {
            m_CheckboxSkillTraining.CheckedInstantly = true;
        }
        base.OnShowWnd(wndData);
    }
    
    public override void OnHideWnd() {
        // Both panels are cleared on hide, whichever one is active.
        m_SkillTrainingControl.ClearSkillItem();
        m_SkillResetControl.ClearSkillItem();
        HidePet();
        base.OnHideWnd();
    }
    
    private void RequestChangePet(PetBaseInfo petInfo) {
        m_PetInfo = petInfo;
        if (m_PetInfo != null) {
            m_GoChoosePetTips.SetActive(false);
            StopCoroutine("ShowPet");
            StartCoroutine("ShowPet");
            // Only the active panel is reinitialised; the other one receives the pet when its tab
            // is checked.
            if (m_SkillOpration == SkillOperation.SkillTraining) {
                m_SkillTrainingControl.InitSkillTraining(petInfo);
            }
            else if (m_SkillOpration == SkillOperation.SkillReset) {
                m_SkillResetControl.InitSkillReset(m_PetInfo);
            }
        }
        else {
            m_GoChoosePetTips.SetActive(true);
            HidePet();
        }
    }
    
    private IEnumerator ShowPet() {
        LoadingControl.ShowLoading(true);
        // The old camera is destroyed and the field is cleared before waiting on destruction, so
        // HidePet during the wait finds no model to destroy.
        if (m_PetModel != null) {
            m_PetModel.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;
            Pet tempPet = m_PetModel;
            m_PetModel = null;
            yield return MainCoroutine.mainCoroutine.StartCoroutine(tempPet.DestroyPet());
        }
        // The model is copied from whatever m_PetInfo holds when this line runs, which may be
        // newer than the pet that started the coroutine.
        LoveDance.Client.Network.Pet.PlayerPet gtPP = LoveDance.Client.Network.Pet.PlayerPet.CopyFrom(m_PetInfo);
        m_PetModel = Pet.CreatePetLogic(gtPP, CommonLogicData.MainPlayerID, false);
        // Created on the shared coroutine runner, so stopping ShowPet cannot leave the model half
        // built and still handling, which DestroyPet would wait on for ever.
        yield return MainCoroutine.mainCoroutine.StartCoroutine(m_PetModel.CreatePetPhysics(true, false));
        Vector3 tempPos = m_PetModel.transform.position;
        // The model is moved to world x -10000 before its UI camera is created from the two anchor
        // positions.
        tempPos.x = -10000;
        m_PetModel.transform.position = tempPos;
        m_nPetCameraKey = m_PetModel.CreateUIPetCamera(m_TransTopLeft.position
            , m_TransButtomRight.position, m_Camera, 
            new CameraLevel(CameraLevel.Default), GameLayer.Pet);
        m_PetScrutinizeControl.InitControl(m_PetModel, m_nPetCameraKey);
        LoadingControl.ShowLoading(false);
    }
    
    private void HidePet() {
        if (m_PetModel != null) {
            m_PetModel.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;
            Pet tempPet = m_PetModel;
            m_PetModel = null;
            // Stopping all coroutines cancels a pending ShowPet, which would never reach its own
            // loading hide, so the loading display is hidden here. Destruction still finishes on
            // the shared runner.
            StopAllCoroutines();
            LoadingControl.ShowLoading(false);
            MainCoroutine.mainCoroutine.StartCoroutine(tempPet.DestroyPet());
        }
    }
    
    private void OnCheckSkillTraining(bool isCheck) {
        // Uncheck events are ignored. The other panel is cleared and hidden, and this one is
        // initialised with the current pet, which may be null.
        if (isCheck) {
            m_SkillOpration = SkillOperation.SkillTraining;
            m_SkillResetControl.ClearSkillItem();
            m_SkillResetControl.gameObject.SetActive(false);
            m_SkillTrainingControl.gameObject.SetActive(true);
            m_SkillTrainingControl.InitSkillTraining(m_PetInfo);
        }
    }
    
    private void OnCheckSkillReset(bool isCheck) {
        if (isCheck) {
            m_SkillOpration = SkillOperation.SkillReset;
            m_SkillTrainingControl.ClearSkillItem();
            m_SkillTrainingControl.gameObject.SetActive(false);
            m_SkillResetControl.gameObject.SetActive(true);
            m_SkillResetControl.InitSkillReset(m_PetInfo);
        }
    }
    
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private void OnClickCloseBtn() {
        // The window is hidden first, and then the current scene is told to close it if that scene
        // has a PetScene component.
        UIMgr.HideUI(UIID);
        if (CSceneBehaviour.Current != null) {
            PetScene tempScene = CSceneBehaviour.Current.gameObject.GetComponent<PetScene>();
            if (tempScene != null) {
                tempScene.CloseUIWnd(UIID);
            }
        }
    }
    
    /// <summary>
    /// 显示规则引导界面
    /// </summary>
    private void OnClickRuleBtn() {
        m_SkillRule.gameObject.SetActive(true);
        m_SkillRule.ShowRule();
    }
    
    /// <summary>
    /// 弹出查看宠物界面
    /// </summary>
    private void OnClickChoosePetBtn() {
        m_PetListControl.gameObject.SetActive(true);
        // With no pet chosen, the list opens with default ID 0. RequestChangePet is passed as the
        // callback for the player's choice.
        uint defaultID = 0;
        if (m_PetInfo != null) { defaultID = m_PetInfo.m_nPetID; }
        m_PetListControl.InitPetInfoList(RequestChangePet, defaultID);
    }
    #endregion
}
