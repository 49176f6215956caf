/*
 * Overlay window for the pet tutorial. While it is shown, it listens for six named Messenger
 * events. Each event records the current PetGuideStep, turns on a click-catching collider and
 * attaches a guide arrow with that step's tip at m_guideDock. A click on the collider turns it off
 * and acts on the recorded step: it broadcasts a finish event, saves a step to the server and
 * waits for the reply, moves on to the level-up arrow in the 3D pet scene, or chains Other1 into
 * Other2. When the server's guide reply carries an egg type, it shows a reward tip whose callback
 * starts the hatch step.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.GuideArrow;

public class UIPetGuide : UIWnd 
{
    [SerializeField] private GameObject m_objBoxCollider;
    [SerializeField] private Transform m_guideDock;
    [SerializeField] private Transform m_guideDockTL;
    [SerializeField] private Transform m_guideDockBR;
    [SerializeField] private PetTipsWithIcon_Ctrl m_petTipsWithIcon;

    /// <summary>
    /// Step whose arrow is showing; OnClickBoxCollider dispatches on it.
    /// </summary>
    private PetGuideData.PetGuideStep m_curStep;

    public override void OnShowWnd(WndData wndData)
    {
        // These listeners are removed in OnHideWnd, so the events only act while the window is
        // shown.
        Messenger.AddListener("PetGuide_PetRoomHelpWord", ListenerPetRoomHelpWord);
        Messenger.AddListener("PetGuide_GetEgg", ListenerGetEgg);
        Messenger.AddListener("PetGuide_GoHatch", ListenerGoHatch);
        Messenger.AddListener("PetGuide_SpeedUpWord", ListenerSpeedUpWord);
        Messenger.AddListener("PetGuide_Other1", ListenerOther1);
        Messenger.AddListener("PetGuide_Other2", ListenerOther2);

        NetObserver.AddNetMsgProcessor((ushort) GameMsgType.MSG_S2C_PetGuideResponse, OnMsg_GetGuideEgg);
        // Starts with no arrow, no reward tip and no collider until an event arrives.
        PetGuideCtrl.DettachPetGuideArrow();
        m_petTipsWithIcon.HideWnd();
        m_objBoxCollider.SetActive(false);
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        Messenger.RemoveListener("PetGuide_PetRoomHelpWord", ListenerPetRoomHelpWord);
        Messenger.RemoveListener("PetGuide_GetEgg", ListenerGetEgg);
        Messenger.RemoveListener("PetGuide_GoHatch", ListenerGoHatch);
        Messenger.RemoveListener("PetGuide_SpeedUpWord", ListenerSpeedUpWord);
        Messenger.RemoveListener("PetGuide_Other1", ListenerOther1);
        Messenger.RemoveListener("PetGuide_Other2", ListenerOther2);
        base.OnHideWnd();
    }

    public void OnMsg_GetGuideEgg(GameMsgBase msg)
    {
        GameMsg_S2C_PetGuideResponse rep = msg as GameMsg_S2C_PetGuideResponse;
        // Egg type 0 means there is no egg, so no tip is shown.
        if (rep.m_nPetEggType == 0)
        {
            return;
        }
        // Confirming the tip runs ListenerGoHatch, the same step as the "PetGuide_GoHatch" event.
        m_petTipsWithIcon.ShowWnd(SystemTips.GetTipsContent("Activeness_ReceiveReward_Content"), rep.m_nPetEggType, new PetTipsWithIcon_Ctrl.CallBackFunction(ListenerGoHatch));
    }

    public void ListenerPetRoomHelpWord()
    {
        // Each listener sets the step before the collider goes live, so a click sees the step of
        // the arrow that was just attached.
        m_curStep = PetGuideData.PetGuideStep.PetRoomHelpWord;
        m_objBoxCollider.SetActive(true);
        PetGuideCtrl.AttachPetGuideArrow(SystemTips.GetTipsContent("PetGuide_PetRoomHelpWord"),
                                            m_guideDock,
                                            GuideArrowDir.None
                                            );
    }

    public void ListenerGetEgg()
    {
        m_curStep = PetGuideData.PetGuideStep.GetEgg;
        m_objBoxCollider.SetActive(true);
        PetGuideCtrl.AttachPetGuideArrow(SystemTips.GetTipsContent("PetGuide_GetPetEgg"),
                                            m_guideDock,
                                            GuideArrowDir.None
                                            );
    }

    public void ListenerGoHatch()
    {
        m_curStep = PetGuideData.PetGuideStep.GoIncubator1;
        m_objBoxCollider.SetActive(true);
        PetGuideCtrl.AttachPetGuideArrow(SystemTips.GetTipsContent("PetGuide_GoToIncubator1"),
                                            m_guideDock,
                                            GuideArrowDir.None
                                            );
    }

    public void ListenerSpeedUpWord()
    {
        m_curStep = PetGuideData.PetGuideStep.SpeedUpWord;
        m_objBoxCollider.SetActive(true);
        PetGuideCtrl.AttachPetGuideArrow(SystemTips.GetTipsContent("PetGuide_SpeedUpWord"), 
                                            m_guideDock,
                                            GuideArrowDir.None
                                            );
    }

    public void ListenerOther1()
    {
        m_curStep = PetGuideData.PetGuideStep.Other1;
        m_objBoxCollider.SetActive(true);
        PetGuideCtrl.AttachPetGuideArrow(SystemTips.GetTipsContent("PetGuide_Other1"),
                                            m_guideDock,
                                            GuideArrowDir.None
                                            );
    }

    public void ListenerOther2()
    {
        m_curStep = PetGuideData.PetGuideStep.Other2;
        m_objBoxCollider.SetActive(true);
        PetGuideCtrl.AttachPetGuideArrow(SystemTips.GetTipsContent("PetGuide_Other2"),
                                            m_guideDock,
                                            GuideArrowDir.None
                                            );
    }

    public void ShowPetGuide_LevelUp()
    {
        m_curStep = PetGuideData.PetGuideStep.LevelUpWord;
        // The collider is turned on before the scene checks, so it stays on even when no arrow is
        // attached.
        m_objBoxCollider.SetActive(true);
        if(CSceneBehaviour.Current != null)
        {
            PetScene scene = CSceneBehaviour.Current.gameObject.GetComponent<PetScene>();
            if(scene != null)
            {
                PetSceneBehaviour petSceneBehaviour = scene.PetSceneBehaviour;
                if (petSceneBehaviour != null)
                {
                    // The arrow is attached only if PetGuideData says this step is due, and
                    // progress then advances past it.
                    if (PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.LevelUpWord))
                    {
                        // Unlike the other steps, this arrow points top to bottom at the hatch
                        // level-up dock in the 3D scene.
                        PetGuideCtrl.AttachPetGuideArrowIn3DScene(SystemTips.GetTipsContent("PetGuide_LevelUpWord"),
                                                                    petSceneBehaviour.HatchLevelUpDock,
                                                                    GuideArrowDir.T2B
                                                                );
                        PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.LevelUpWord);
                    }
                }
                else
                {
                    Debug.LogError("UIPetGuide ShowPetGuide_LevelUp, PetSceneBehaviour can not be null");
                }

            }
            else
            {
                Debug.LogError("UIPetGuide ShowPetGuide_LevelUp, PetScene can not be null");
            }
        }
        else
        {
            Debug.LogError("UIPetGuide ShowPetGuide_LevelUp, CSceneBehaviour.Current can not be null");
        }
    }

    public void OnClickBoxCollider()
    {
        // Hide the collider first; steps that chain into another step turn it back on.
        m_objBoxCollider.SetActive(false);
        switch (m_curStep)
        {
            case PetGuideData.PetGuideStep.PetRoomHelpWord://PetGuide_PetRoomHelpWord
                Messenger.Broadcast("PetGuide_FinishPetRoomHelpWord");
                break;
            case PetGuideData.PetGuideStep.GetEgg://PetGuide_GetEgg
                // GetEgg saves the tip-box step on the server, moves local progress to
                // GoIncubator1 and waits for the guide reply, which reaches OnMsg_GetGuideEgg.
                PetGuideCtrl.DettachPetGuideArrow();
                PetGuideData.SendSavePetGuideStep(PetGuideData.PetGuideStep.ShowGetEggTipbox);
                PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.GoIncubator1);
                MsgWaitControl.StartWaiting((GameMsgType)GameMsgType.MSG_S2C_PetGuideResponse);
                break;
            case PetGuideData.PetGuideStep.GoIncubator1://PetGuide_GoToIncubator1
                Messenger.Broadcast("PetGuide_FinishGoHatch");
                break;
            case PetGuideData.PetGuideStep.SpeedUpWord://PetGuide_SpeedUpWord
                // SpeedUpWord leads straight to the level-up arrow.
                ShowPetGuide_LevelUp();
                break;
            case PetGuideData.PetGuideStep.LevelUpWord://PetGuide_LevelUpWord
                Messenger.Broadcast("PetGuide_FinishLevelUpWord");
                break;
            case PetGuideData.PetGuideStep.Other1:
                // Other1 shows Other2 at once and marks the guide finished with MAX.
                ListenerOther2();
                PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.MAX);
                break;
            case PetGuideData.PetGuideStep.Other2:
                // Other2 ends the chain by removing the arrow.
                PetGuideCtrl.DettachPetGuideArrow();
                break;
            default:
                Debug.Log("UIPetGuide OnClickBoxCollider,No Step : " + m_curStep);
                break;
        }
    }
}
