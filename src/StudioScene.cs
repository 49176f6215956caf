/*
 * Places the players of a studio room on stand slots and swaps the room's background texture.
 * Awake caches the stand slots, the room operation component and the background list of the
 * current studio theme, and later calls read these caches. Entering, regrouping and resetting all
 * move players through ChangePosition or ChangeSize, which also resize them, and ChangePosition
 * moves their pets too. Background changes go through ChangeCurtain, which records the new ID in
 * m_CurCurtain and starts a coroutine that loads the texture over several frames, puts it on the
 * renderer and then releases the old one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Logic;
using LoveDance.Client.Loader;

public class StudioScene : MonoBehaviour
{
    StandPlayerPosition[] m_StandPlayerPosition;

    /// <summary>
    /// Starts at 0, so a ChangeCurtain request for ID 0 before any other change is ignored.
    /// </summary>
    ushort m_CurCurtain;             //当前背景ID

    CRoomOperation m_RoomOperation;

    StudioType m_StudioType;

    /// <summary>
    /// Background entries of the theme in m_StudioType; positions in this list drive sequential
    /// switching, and ToSequenceCurtain reloads it when the theme changes.
    /// </summary>
    List<LoveDance.Client.Data.Studio.CStudioBGInfo> mListBgInfo;

    void Awake()
    {
        CSceneBehaviour sceneInfo = GetComponent<CSceneBehaviour>();
        m_StandPlayerPosition = sceneInfo.StandPlayerPosition;

        m_RoomOperation = GetComponent<CRoomOperation>();

        m_StudioType = StudioData.m_StudioType;

        mListBgInfo = LoveDance.Client.Data.StaticData.StudioInfoMgr.GetThemeListBGInfo(m_StudioType);
    }

    //玩家进行工作室
    public void PlayerEnterScene(bool bNewStyle)
    {
        StudioData.CreateCacheRoomPlayer();

        Dictionary<uint, StudioPlayerInfo> players = StudioData.GetStudioPlayers();
        foreach (StudioPlayerInfo info in players.Values)
        {
            PlayerBase player = info.m_Player;
            ChangePosition(info.m_Position, info.m_Player);

            if (player != null && bNewStyle)
            {
                player.CurrentStyle = PlayerStyleType.Studio;
            }
        }

        // Shows the background stored in StudioData; if it equals m_CurCurtain, nothing is
        // reloaded.
        ChangeCurtain(StudioData.m_StudioType, StudioData.m_StudioCurtainID);
    }

    //玩家群舞时候调整进如工作室的位置
    public void PlayGroupActionPostion()
    {
        Dictionary<uint, StudioPlayerInfo> players = StudioData.GetStudioPlayers();
        foreach (StudioPlayerInfo info in players.Values)
        {
            PlayerBase player = info.m_Player;

            if (player != null)
            {
                // Every player goes to x = 0, z = 0 at their current height, so all players share
                // one spot; pets are not moved here.
                player.transform.position = new Vector3(0, player.transform.position.y, 0);
                ChangeSize(player);
            }
        }
    }

    //玩家重置工作室位置
    public void ResetPlayerPostion()
    {
        Dictionary<uint, StudioPlayerInfo> players = StudioData.GetStudioPlayers();
        foreach (StudioPlayerInfo info in players.Values)
        {
            ChangePosition(info.m_Position, info.m_Player);
        }
    }

    public void NewPlayerEnter(StudioPlayerInfo info, bool bNewStyle)
    {
        if (info != null)
        {
            ChangePosition(info.m_Position, info.m_Player);

            if (info.m_Player != null && bNewStyle)
            {
                info.m_Player.CurrentStyle = PlayerStyleType.Studio;
            }
        }
    }

    //根据工作室位置找到并设置player得位置
    public void ChangePosition(byte nPos, PlayerBase player)
    {
        if (player != null)
        {
            Transform posTrans = GetPosTransForm(nPos);

            Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
            if (posTrans != null)
            {
                Vector3 pos = posTrans.position;
                // Depth is flattened to 0 while the slot's x and y are kept.
                pos.z = 0;

                player.transform.position = pos;
                player.transform.rotation = posTrans.rotation;

                ChangeSize(player);

                if (pet != null)
                {
					// The pet is placed relative to the player's final position, so it must come
					// after the player is moved.
					pet.SetPetPosition(player.transform.position - CommonDef.PET_POSITION_OFFSET);
					pet.transform.rotation = posTrans.rotation;
                }
            }
            else
            {
                player.transform.position = new Vector3(1000, 1000, 1000);
				if (pet != null)
				{
					pet.SetPetPosition(player.transform.position - CommonDef.PET_POSITION_OFFSET);
				}
            }
        }
    }

    void ChangeSize(PlayerBase player)
    {
        // Body scale depends only on sex from StudioData: males get 1.058 and everyone else gets
        // 1.0.
        Sex_Type sex = StudioData.GetPlayerSexType(player);
        if (sex == Sex_Type.Male)
        {
            player.InitBodySize(1.058f);
        }
        else
        {
            player.InitBodySize(1.0f);
        }
    }

    //按顺序切背景
    public void ToSequenceCurtain(StudioType studioType)
    {
        // The list is reloaded for a different theme before counting, so iCount refers to the
        // requested theme.
        if (studioType != m_StudioType)
        {
            mListBgInfo = LoveDance.Client.Data.StaticData.StudioInfoMgr.GetThemeListBGInfo(studioType);
        }
        int iCount = mListBgInfo.Count;
        // A single background in the same theme has nothing to cycle to; a theme change still
        // proceeds even with one entry.
        if (iCount == 1 && studioType == m_StudioType)
        {
            return;
        }

        ushort index = GetIndex(m_CurCurtain);
        // A theme switch starts at the theme's first background; otherwise the index advances and
        // wraps, e.g. with 3 backgrounds and the current one at index 2, 3 >= 3 gives index 0.
        if (studioType != m_StudioType)
        {
            m_StudioType = studioType;
            index = 0;
        }
        else
        {
            ++index;
            if (index >= iCount)
            {
                index = 0;
            }
        }

        ChangeCurtain(studioType, (byte)mListBgInfo[index].m_nBGID);
    }

    /// <summary>
    /// Reports the ID after the current one without changing any state; with a single background it
    /// returns 0 rather than that background's ID.
    /// </summary>
    public ushort GetNextCurtainID()
    {
        int count = mListBgInfo.Count;
        if (count == 1)
        {
            return 0;
        }

        ushort index = GetIndex(m_CurCurtain);
        ++index;
        if (index >= count)
        {
            index = 0;
        }

        return (ushort)mListBgInfo[index].m_nBGID;
    }

    /// <summary>
    /// Linear scan for the list position of a background ID; the last match wins, and an ID not in
    /// the list gives 0, so the next step lands on index 1.
    /// </summary>
    private ushort GetIndex(ushort curIndex)
    {
        ushort index = 0;

        for (byte i = 0; i < mListBgInfo.Count; ++i)
        {
            if (mListBgInfo[i].m_nBGID == curIndex)
            {
                index = i;
            }
        }

        return index;
    }

    public void ChangeCurtain(StudioType studioType, ushort curtainID)
    {
        if (curtainID != m_CurCurtain)
        {
            string newBgTexture = string.Empty;
            string currBgTexture = string.Empty;
            // Both texture names are looked up before m_CurCurtain is overwritten, because the old
            // name is needed to release its texture.
            LoveDance.Client.Data.Studio.CStudioBGInfo bgInfo = LoveDance.Client.Data.StaticData.StudioInfoMgr.GetStudioBGByID(curtainID);

            {
                if (bgInfo != null)
                {
                    newBgTexture = bgInfo.m_strTexture;
                }
            }

            bgInfo = LoveDance.Client.Data.StaticData.StudioInfoMgr.GetStudioBGByID(m_CurCurtain);
            {
                if (bgInfo != null)
                {
                    currBgTexture = bgInfo.m_strTexture;
                }
            }

            // An unknown ID, or an entry without a texture name, leaves m_CurCurtain unchanged and
            // starts no load.
            if (newBgTexture.Length > 0)
            {
                m_CurCurtain = curtainID;
                this.StartCoroutine(UpdateCurtain(newBgTexture, currBgTexture));
            }
        }
    }

    IEnumerator UpdateCurtain(string newTexture, string oldTexture)
    {
        if (newTexture != oldTexture && m_RoomOperation != null && m_RoomOperation.SceneRenderer != null)
        {
            IEnumerator itor = UIWndLoader.LoadTexture(newTexture);
            // The loader's enumerator is stepped by hand, yielding one frame per step, so loading
            // is spread over frames inside this coroutine.
            while (itor.MoveNext())
            {
                yield return null;
            }
            Texture tex = UIWndLoader.GetTexture(newTexture);
            if (tex != null)
            {
				m_RoomOperation.SceneRenderer.material.SetTexture("_MainTex", tex);
            }
			// The old texture is released after the new load even if the new lookup returned null;
			// an empty name means there was no previous background.
			if (oldTexture.Length > 0)
			{
				UIWndLoader.ReleaseTexture(oldTexture);
			}
        }
    }

    /// <summary>
    /// Slots come only from the second entry of m_StandPlayerPosition; an index at or past its slot
    /// count returns null, which parks the player at a fixed point.
    /// </summary>
    Transform GetPosTransForm(byte nPos)
    {
        if (nPos >= 0 && nPos < m_StandPlayerPosition[1].m_PlayerPosition.Length)
        {
            return m_StandPlayerPosition[1].m_PlayerPosition[nPos];
        }
        return null;
    }
}
