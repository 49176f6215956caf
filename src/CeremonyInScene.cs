/*
 * Runs the dance group ceremony stage. PlayerEnterScene, a coroutine, moves each shown player's
 * model onto a placeholder in the scene, removes the guest copies and the outside players, and
 * hides the main player and pet. It then starts the ceremony with the rookie indices. Awake must
 * have found a CeremonySceneBehaviour on the same object, because PlayerEnterScene uses it without
 * a check. OnDestroy makes the main player and pet visible again, undoing that hiding.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroupCeremony;
using LoveDance.Client.Logic;

public class CeremonyInScene : MonoBehaviour
{
    private CSceneCamera m_SceneCamera = null;
    private CeremonySceneBehaviour m_SceneBehaviour = null;
    
	private void Awake()
    {
        m_SceneBehaviour = this.transform.GetComponent<CeremonySceneBehaviour>();

	    // When the behaviour is missing, only an error is logged and the camera stays null.
	    if (m_SceneBehaviour != null)
	    {
	        m_SceneCamera = m_SceneBehaviour.CameraControl;
            GlobalFunc.SetFont(m_SceneBehaviour.UIRoot);
	    }
	    else
	    {
            Debug.LogError("Start Ceremony Failed. CeremonySceneBehaviour is Missing!");
	    }
    }

    private void OnDestroy()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleAttr != null)
        {
            player.IsToShow = true;
            Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
            if (pet != null)
            {
                pet.IsToShow = true;
            }
        }

        m_SceneBehaviour = null;
    }
    
    #region Action

    public void HideCeremonyUI()
    {
        if (m_SceneBehaviour != null)
        {
            m_SceneBehaviour.StopCeremony();
        }
    }

    /// <summary>
    /// Returns Vector3.zero when there is no camera, which callers cannot tell apart from a real
    /// point at the screen's bottom-left corner with zero depth.
    /// </summary>
    public Vector3 GetTransScreenPos(Vector3 pos)
    {
        Vector3 screenPos = Vector3.zero;
        if (m_SceneCamera != null)
        {
            screenPos = m_SceneCamera.TargetCamera.WorldToScreenPoint(pos);
        }

        return screenPos;
    }

    public IEnumerator PlayerEnterScene()
    {
        IEnumerator itor = null;

        CeremonyPlayerShowInfo tempApplicantInfo = DanceGroupCeremonyData.m_ApplicantInfo;
        if (tempApplicantInfo != null)
        {
            PlayerBase tempPlayer = (PlayerBase)tempApplicantInfo.m_Player;
            if (tempPlayer != null)
            {
                Transform tempTrans = m_SceneBehaviour.TransApplicant;
                if (tempTrans != null)
                {
                    tempTrans.gameObject.SetActive(true);

                    itor = DanceGroupCeremonyData.ReplacePlayer(tempPlayer, tempTrans.gameObject, PhysicsType.Player);
                    // The nested enumerator is stepped by hand, with a null yield after each step.
                    // Each inner step therefore takes one frame, whatever the inner routine
                    // yields.
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    // The guest copy is destroyed only after its model has been moved onto the
                    // placeholder.
                    itor = DanceGroupCeremonyData.DestroyGuest(tempApplicantInfo);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        List<int> tempRookieIndexList = new List<int>();

        // Sorting first makes the index list passed to StartCeremony follow the sorted rookie
        // order.
        DanceGroupCeremonyData.SortRookieList();

        for (int i = 0; i < DanceGroupCeremonyData.m_ListRookieInfos.Count; ++i)
        {
            CeremonyPlayerShowInfo tempInfo = DanceGroupCeremonyData.m_ListRookieInfos[i];
            if (tempInfo != null)
            {
                // An index is recorded for every non-null entry, even when its player or
                // placeholder is missing and nothing is moved.
                tempRookieIndexList.Add(tempInfo.m_nRookieIndex);

                PlayerBase tempPlayer = (PlayerBase)tempInfo.m_Player;
                if (tempPlayer != null)
                {
                    Transform tempTrans = m_SceneBehaviour.GetRookieTransByIndex(tempInfo.m_nRookieIndex);
                    if (tempTrans != null)
                    {
                        tempTrans.gameObject.SetActive(true);

                        itor = DanceGroupCeremonyData.ReplacePlayer(tempPlayer, tempTrans.gameObject, PhysicsType.Player);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }

                        itor = DanceGroupCeremonyData.DestroyGuest(tempInfo);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
        }

        itor = DanceGroupCeremonyData.DestroyCeremonyOutPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }

        PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
        if (gtMainPlayer != null && gtMainPlayer.RoleAttr != null)
        {
            // 主角转换层级 && 隐藏主角 && 隐藏跟宠
            gtMainPlayer.SetCurrentLayer(GameLayer.Player);
            gtMainPlayer.RefashPlayerLayerTo(GameLayer.Player_UI);
            gtMainPlayer.IsToShow = false;
            Pet tempPet = PetData.GetPlayerEquipedPet(gtMainPlayer.RoleAttr.RoleID);
            if (tempPet != null)
            {
                tempPet.IsToShow = false;
            }
        }

        // Runs only after every swap and removal above has finished.
        m_SceneBehaviour.StartCeremony(tempRookieIndexList);
    }

    private void ShowRookie(int index)
    {
        Messenger<int>.Broadcast(GameMsgUtil.Ceremony_ShowPraisePlayer, index, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    private void HideRookie()
    {
        Messenger.Broadcast(GameMsgUtil.Ceremony_HidePraisePlayer, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    private void ShowPraiseBtn()
    {
        if (m_SceneBehaviour != null)
        {
            // Player titles are shown before the praise-button broadcast goes out.
            m_SceneBehaviour.ShowPlayerTitle();
        }

        Messenger.Broadcast(GameMsgUtil.Ceremony_ShowPraiseButton, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    #endregion
}
