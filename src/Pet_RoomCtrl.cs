/*
 * Runs the pet room window. When shown, it links itself to the current scene's PetScene, then
 * checks the current pet guide step and either attaches a guide arrow or broadcasts a guide
 * message, advancing some of those steps. Help clicks animate one scaled node between two anchor
 * objects, and a stored flag lets the open button toggle it. The listener added on show is removed
 * on hide. Leaving the room runs scene cleanup to completion before the return to the world
 * starts, both stepped on a shared coroutine runner.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Logic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Common.Messengers;

public class Pet_RoomCtrl : UIWnd  
{
	#region Inspector Variable

	[SerializeField] private GameObject m_ScaleNode;
	[SerializeField] private GameObject m_objHelpFrom;
	[SerializeField] private GameObject m_objHelpTo;
	[SerializeField] private Camera m_uiCamera;
	[SerializeField] private Transform m_helpBtnGuideTL;
	[SerializeField] private Transform m_helpBtnGuideBR;
	[SerializeField] private Transform m_helpBtnDock;
	[SerializeField] private Transform m_centerGuideDock;

	#endregion


    /// <summary>
    /// Whether the help panel was last animated open; PlayHelpPic sets it and OnClick_OpenHelp
    /// flips it.
    /// </summary>
    private bool m_isHelpShow ;
	/// <summary>
	/// Stays null when there is no current scene or it has no PetScene. That skips the back-link
	/// and the 3D-scene arrow.
	/// </summary>
	private PetScene m_petScene = null;
    #region UIWnd

    public override void OnShowWnd(WndData wndData)
    {
        if (null != CSceneBehaviour.Current)
        {
            m_petScene = CSceneBehaviour.Current.gameObject.GetComponent<PetScene>();
			if(null != m_petScene)
			{
				m_petScene.PetRoomCtrl = this;
			}
        }

		// Only the first matching step acts on each show. PetRoomHelpOpen, GetEgg and OpenMyPet
		// advance here; Other1 and GoIncubator1 only broadcast (GoIncubator1 advances in
		// TipsBoxResult_ClickYes).
		if(PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.PetRoomHelpOpen))
		{
			// The arrow's target rectangle is in screen space, so both corner transforms are
			// projected through the UI camera.
			Vector3 guideTLPos = m_uiCamera.WorldToScreenPoint(m_helpBtnGuideTL.position);
			Vector3 guideBRPos = m_uiCamera.WorldToScreenPoint(m_helpBtnGuideBR.position);
			PetGuideCtrl.AttachPetGuideArrow(SystemTips.GetTipsContent("PetGuide_NormalClick"), 
				                             m_helpBtnDock, GuideArrowDir.L2R, guideTLPos, guideBRPos);
			PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.PetRoomHelpOpen);
		}
		else if(PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.Other1))
		{
			Messenger.Broadcast("PetGuide_Other1");
		}
		else if(PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.GetEgg))
		{
			Messenger.Broadcast("PetGuide_GetEgg");
			PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.GetEgg);
		}
		else if(PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.GoIncubator1))
		{
			Messenger.Broadcast("PetGuide_GoHatch");
		}
		else if(PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.OpenMyPet))
		{
			if(null != m_petScene && null != m_petScene.PetSceneBehaviour)
			{
				// These corners are projected with the 3D scene's own camera. The step still
				// advances when the scene is missing and no arrow is attached.
				Vector3 myPetTLPos = m_petScene.PetSceneBehaviour.UseCamera.WorldToScreenPoint(m_petScene.PetSceneBehaviour.MyPetDockTL.position);
				Vector3 myPetBRPos = m_petScene.PetSceneBehaviour.UseCamera.WorldToScreenPoint(m_petScene.PetSceneBehaviour.MyPetDockBR.position);
				PetGuideCtrl.AttachPetGuideArrowIn3DScene(SystemTips.GetTipsContent("PetGuide_OpenMyPet"), 
					                                      m_petScene.PetSceneBehaviour.MyPetDock, GuideArrowDir.L2R, myPetTLPos, myPetBRPos);
			}
			PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.OpenMyPet);
		}

		// Paired with RemoveListener in OnHideWnd, so the handler only runs while the window is
		// shown.
		Messenger.AddListener("PetGuide_FinishPetRoomHelpWord", ListenerFinishPetRoomHelpWord);

        base.OnShowWnd(wndData);
    }
	 
	public override void OnHideWnd()
	{
		Messenger.RemoveListener("PetGuide_FinishPetRoomHelpWord", ListenerFinishPetRoomHelpWord);

		base.OnHideWnd();
	}

    #endregion

	#region UI事件回调

	public void CloseUIWnd()
	{
		UIMgr.HideUI(this.UIID);	
	}

    /// <summary>
    /// Tweens over 0.5 seconds. Forward moves to m_objHelpFrom at full scale; backward moves to
    /// m_objHelpTo and shrinks to 0.01. The flag is set first, so a second click reverses
    /// direction.
    /// </summary>
    public void PlayHelpPic(bool isForward) 
    {
        m_isHelpShow = isForward;
        if (isForward)
        {
            iTween.MoveTo(m_ScaleNode, m_objHelpFrom.transform.position, 0.5f);
            iTween.ScaleTo(m_ScaleNode, Vector3.one, 0.5f);
        }
        else
        {
            iTween.MoveTo(m_ScaleNode, m_objHelpTo.transform.position, 0.5f);
            iTween.ScaleTo(m_ScaleNode, new Vector3(0.01f, 0.01f, 0.01f), 0.5f);
        }
    }

	/// <summary>
	/// Acts only at the PetRoomHelpClose step. It points at the centre dock with no arrow
	/// direction, then advances the step.
	/// </summary>
	public void ListenerFinishPetRoomHelpWord()
	{
		if(PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.PetRoomHelpClose))
		{
			PetGuideCtrl.AttachPetGuideArrow(SystemTips.GetTipsContent("PetGuide_PetRoomHelpClose"), m_centerGuideDock, GuideArrowDir.None);
			PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.PetRoomHelpClose);
			return;
		}
	}

    public void OnClick_OpenHelp()
    {
        if (null == m_ScaleNode)
        {
            Debug.Log("Pet_RoomCtrl OnClick_OpenHelp,m_ScaleNode can not be null.");
            return;
        }

        // The node is activated before tweening so the first open is visible.
        m_ScaleNode.SetActive(true);
        PlayHelpPic(!m_isHelpShow);
		//培育场开场新手引导显示规则说明
		if(PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.PetRoomHelpWord))
		{
			Messenger.Broadcast("PetGuide_PetRoomHelpWord");
		}
    }

	public void OnClick_CloseHelp()
	{
		if (null == m_ScaleNode)
		{
			Debug.Log("Pet_RoomCtrl OnClick_CloseHelp,m_picScaleNode can not be null.");
			return;
		}

		PlayHelpPic(false);
		// Closing help is a second place where the GetEgg step can fire, matching the branch in
		// OnShowWnd.
		if(PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.GetEgg))
		{
			Messenger.Broadcast("PetGuide_GetEgg");
			PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.GetEgg);
		}
	}

    public void TipsBoxResult_ClickYes()
    {
		//引导去孵化所
		if(PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.GoIncubator1))
		{
			// At the GoIncubator1 step, points downward at the centre dock and advances the step.
			PetGuideCtrl.AttachPetGuideArrow(SystemTips.GetTipsContent("PetGuide_GoToIncubator1"), m_centerGuideDock, GuideArrowDir.T2B);
			PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.GoIncubator1);
		}
    }

	public void OnClick_BackToWorld() 
	{
		// Started on MainCoroutine's host rather than this component, so the coroutine belongs to
		// that object instead of to this window.
		MainCoroutine.mainCoroutine.StartCoroutine(DoClearAndBackToWorld());
	}
	
	private IEnumerator DoClearAndBackToWorld()
	{
		// Each inner enumerator is pumped by hand, one frame per MoveNext, so scene cleanup
		// finishes before BackToWorld starts. Values they yield are discarded.
		IEnumerator itor = m_petScene.ClearPetScene();
		while(itor.MoveNext())
		{
			yield return null;
		}
		
		BackToWorldData data = new BackToWorldData();
		itor = MainLogic.BackToWorld(UIFlag.UI_World, data); 
		while(itor.MoveNext())
		{
			yield return null;
		}
	}

	#endregion
}
