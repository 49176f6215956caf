/*
 * Sets up the wedding ceremony: each guest is moved onto the stand object for their role, and an
 * NPC fills the minister role when no player holds it. An effect chosen by the bless value is also
 * loaded. PlayerEnterScene runs as a coroutine that steps each loader enumerator one frame at a
 * time, and it starts the wedding only after players, effect, names and subtitles are in place.
 * The effect transform and the groom and bride root bones stored during loading let Update keep
 * the effect between the couple. The main player and pet are hidden on entry and shown again in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Wedding;
using LoveDance.Client.Loader;
using LoveDance.Client.Data;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using System.Collections.Generic;

public class WeddingInScene : MonoBehaviour
{
    WeddingSceneBehaviour m_Scene;
    /// <summary>
    /// Set only in LoadWeddingSceneEffect; while it or either bone is null, Update does nothing.
    /// </summary>
    Transform m_WeddingEffectTransform;
    Transform m_groomTransform;
    Transform m_brideTransform;

    void Awake()
    {
        m_Scene = GetComponent<WeddingSceneBehaviour>();
    }

    void Update()
    {
        if (m_WeddingEffectTransform != null && m_Scene != null && m_groomTransform != null && m_brideTransform != null)
        {
            // Midpoint of the groom and bride root bones, dropped to y = 0; e.g. groom at x 2 and
            // bride at x 4 puts the effect at x 3.
            Vector3 pos = 0.5f * (m_groomTransform.position + m_brideTransform.position);
            pos.y = 0;
            m_WeddingEffectTransform.position = pos;
        }
    }

    void OnDestroy()
    {
        // Undoes the hiding done at the end of PlayerEnterScene.
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            player.IsToShow = true;

            Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
            if (pet != null)
            {
                pet.IsToShow = true;
            }
        }
    }

    public IEnumerator PlayerEnterScene(bool bNewStyle)
    {
        IEnumerator itor = null;
        WeddingRoomPlayer ministerPlayer = null;
        string groomName = string.Empty;
        string brideName = string.Empty;

        bool bHasBestMan = false;
        bool bHasBridesMaid = false;
        int audiencePosIndex = 0;

        List<WeddingRoomPlayer> playerList = MyWeddingRoomData.m_GuestList;
        // First pass only records whether a best man or bridesmaid exists, so guest placement
        // below can keep audience slots 0 and 1 free for them.
        foreach (WeddingRoomPlayer wPlayer in playerList)
        {
            if (wPlayer.m_PlayerType == (int)WeddingPlayerType.BestMan)
            {
                bHasBestMan = true;
            }
            else if (wPlayer.m_PlayerType == (int)WeddingPlayerType.BridesMaid)
            {
                bHasBridesMaid = true;
            }
        }

        foreach (WeddingRoomPlayer player in playerList)
        {
            // Entries without a spawned m_Player are skipped entirely, so their name is not
            // recorded and no stand is used.
            PlayerBase newPlayer = (PlayerBase)player.m_Player;
            if (newPlayer != null)
            {
                Transform standTran = null;

                if (player.m_PlayerType == (int)WeddingPlayerType.Bride)
                {
                    standTran = m_Scene.StandBridePlayer;
                    brideName = player.m_RoleName;
                }
                else if (player.m_PlayerType == (int)WeddingPlayerType.Groom)
                {
                    standTran = m_Scene.StandGroomPlayer;
                    groomName = player.m_RoleName;
                }
                else if (player.m_PlayerType == (int)WeddingPlayerType.Minister)
                {
                    standTran = m_Scene.StandMinisterPlayer;
                    ministerPlayer = player;
                }
                else if (player.m_PlayerType == (int)WeddingPlayerType.BestMan)
                {
                    standTran = m_Scene.StandAudiencePlayer[0];
                }
                else if (player.m_PlayerType == (int)WeddingPlayerType.BridesMaid)
                {
                    standTran = m_Scene.StandAudiencePlayer[1];
                }
                else if (player.m_PlayerType == (int)WeddingPlayerType.Guest)
                {
                    // Guests take audience slots in list order after the reserved ones: with a
                    // best man and bridesmaid the first guest gets slot 2; with only a bridesmaid
                    // the first guest gets slot 0 and the next is pushed from 1 to 2.
                    if (bHasBestMan && audiencePosIndex == 0)
                    {
                        audiencePosIndex++;
                    }
                    if (bHasBridesMaid && audiencePosIndex == 1)
                    {
                        audiencePosIndex++;
                    }

                    // Guests past the last audience slot get no stand and are neither replaced nor
                    // destroyed here.
                    if (audiencePosIndex < m_Scene.StandAudiencePlayer.Length)
                    {
                        standTran = m_Scene.StandAudiencePlayer[audiencePosIndex];
                        audiencePosIndex++;
                    }
                }

                if (bNewStyle)
                {
                    newPlayer.CurrentStyle = PlayerStyleType.WeddingIn;
                }

                if (standTran != null)
                {
                    standTran.gameObject.SetActive(true);
                    // The stand object is activated before replacement, and DestroyPlayer runs
                    // only after ReplacePlayer has fully finished.
                    itor = MyWeddingRoomData.ReplacePlayer(player, standTran.gameObject, PhysicsType.Player);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    itor = MyWeddingRoomData.DestroyPlayer(player);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        // With no minister among the placed players, an NPC minister fills that stand in the same
        // replace-then-destroy order.
        if (ministerPlayer == null)
        {
            m_Scene.StandMinisterPlayer.gameObject.SetActive(true);
            ministerPlayer = MyWeddingRoomData.CreateNPCMinister();
            itor = MyWeddingRoomData.ReplacePlayer(ministerPlayer, m_Scene.StandMinisterPlayer.gameObject, PhysicsType.NPCMinister);
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = MyWeddingRoomData.DestroyPlayer(ministerPlayer);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        MyWeddingRoomData.DestroyWeddingOutPlayer();

        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            mainPlayer.IsToShow = false;
        }

        Pet pet = PetData.GetPlayerEquipedPet(CommonLogicData.MainPlayerID);
        if (pet != null)
        {
            pet.IsToShow = false;
        }

        itor = LoadWeddingSceneEffect();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // Names stay empty when no bride or groom was placed.
        m_Scene.SetNames(groomName, brideName);

        SetWeddingSubTitles(m_Scene.NameFSM);

        m_Scene.StartWedding();
    }

    void OnWeddingEndEvent()
    {
        CapturePhoto();        
    }

    void CapturePhoto()
    {
        PhotoCaptureControl.AutoPhoto();
    }

    void SetWeddingSubTitles(PlayMakerFSM fsm)
    {
        // A null fsm leaves subtitles unset; otherwise fonts are applied under the fsm's root and
        // FSM strings t1 to t9 are filled from tips Wedding_Subtitle_1 to Wedding_Subtitle_9.
        if (fsm != null)
        {
            GlobalFunc.SetFont(fsm.transform.root.gameObject);

            fsm.FsmVariables.GetFsmString("t1").Value = SystemTips.GetTipsContent("Wedding_Subtitle_1");
            fsm.FsmVariables.GetFsmString("t2").Value = SystemTips.GetTipsContent("Wedding_Subtitle_2");
            fsm.FsmVariables.GetFsmString("t3").Value = SystemTips.GetTipsContent("Wedding_Subtitle_3");
            fsm.FsmVariables.GetFsmString("t4").Value = SystemTips.GetTipsContent("Wedding_Subtitle_4");
            fsm.FsmVariables.GetFsmString("t5").Value = SystemTips.GetTipsContent("Wedding_Subtitle_5");
            fsm.FsmVariables.GetFsmString("t6").Value = SystemTips.GetTipsContent("Wedding_Subtitle_6");
            fsm.FsmVariables.GetFsmString("t7").Value = SystemTips.GetTipsContent("Wedding_Subtitle_7");
            fsm.FsmVariables.GetFsmString("t8").Value = SystemTips.GetTipsContent("Wedding_Subtitle_8");
            fsm.FsmVariables.GetFsmString("t9").Value = SystemTips.GetTipsContent("Wedding_Subtitle_9");
        }
    }

    IEnumerator LoadWeddingSceneEffect()
    {
        // When no effect entry matches the room's bless value or the asset is missing, no effect
        // is created and Update keeps doing nothing.
        LoveDance.Client.Data.GeneEffect.CWeddingSceneEffectInfo info = LoveDance.Client.Data.StaticData.EffectInfoMgr.GetWeddingSceneEffectInfoByBlessValue(MyWeddingRoomData.m_nBlessValue);
        if (info != null)
        {
            IEnumerator itor = EffectLoader.LoadEffectSync(info.m_EffectName);
            while (itor.MoveNext())
            {
                yield return null;
            }

            GameObject effectAsset = EffectLoader.GetEffectSource(info.m_EffectName);
            if (effectAsset != null)
            {
                GameObject m_WeddingEffect = (GameObject)GameObject.Instantiate(effectAsset);

                m_WeddingEffectTransform = m_WeddingEffect.transform;
                if (m_Scene != null)
                {
                    // Update follows these root bones of the stand objects, not the player
                    // objects.
                    m_groomTransform = m_Scene.StandGroomPlayer.GetComponent<PlayerBone>().m_RootBone;
                    m_brideTransform = m_Scene.StandBridePlayer.GetComponent<PlayerBone>().m_RootBone;
                }
                MyWeddingRoomData.m_WeddingEffect = m_WeddingEffect;
                
				Vector3 scale = Vector3.one;
                scale = CommonFunc.GetRootScale(m_WeddingEffect);

                // Only direct children holding a particle system somewhere beneath them get the
                // root scale; other children keep their own.
                int childCount = m_WeddingEffect.transform.childCount;
                for (int i = 0; i < childCount; ++i)
                {
                    Transform t = m_WeddingEffect.transform.GetChild(i);
                    if (t != null && t.GetComponentsInChildren<ParticleSystem>().Length > 0)
                    {
                        t.localScale = scale;
                    }
                }
                // Once both bones are set, Update overrides this position every frame.
                m_WeddingEffect.transform.localPosition = Vector3.zero;
                CommonFunc.SetLayer(m_WeddingEffect, GameLayer.Scene, true, GameLayer.NONE);
            }
        }
    }
}
