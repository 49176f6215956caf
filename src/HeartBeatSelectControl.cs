/*
 * Places a selectable marker over each boy and girl in the four room positions and shows the
 * markers of the sex opposite to the local player, so a partner can be picked. After selection,
 * ShowSelectEffect plays a random animation for each team whose members chose each other, and it
 * focuses the camera when exactly one team did. HeartBeatSelectItem keeps a reference back here so
 * it can hide every marker once a choice is sent.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network.Room;

public class HeartBeatSelectControl : MonoBehaviour
{
    //界面3D坐标转换使用的摄像机
    [SerializeField] private Camera m_MainCamera;

    [SerializeField]
    HeartBeatSelectItem[] m_SelectBoy;

    [SerializeField]
    HeartBeatSelectItem[] m_SelectGirl;

    /// <summary>
    /// Boys fill m_SelectBoy and girls fill m_SelectGirl from index 0 in position order, so each
    /// array needs as many entries as there are players of that sex in positions 0 to 3. Nothing
    /// happens unless the current scene carries a StageScene.
    /// </summary>
    public void InitSelectItem()
    {
        StageScene stage = CSceneBehaviour.Current.gameObject.GetComponent<StageScene>();
        if (stage != null)
        {
            int boy = 0;
            // girl starts at 2 and is always used as girl - 2, so the first girl goes to index 0.
            int girl = 2;

            for (int i = 0; i < 4; i++)
            {
                PlayerBase player = RoomData.GetRoomPlayerByPos(i);
                if (player != null)
                {
                    Vector3 pos = Vector3.zero;
                    if (player.RoleAttr.IsBoy)
                    {
                        // The stage turns the player's world position into a screen point, and
                        // m_MainCamera turns that back into a UI world point. z is flattened and
                        // local y is then forced to -100, so only the horizontal place follows the
                        // player.
                        pos = m_MainCamera.ScreenToWorldPoint(stage.GetTransScreenPos(player.transform.position));
                        pos.z = 0;
                        m_SelectBoy[boy].transform.position = pos;
                        Vector3 localPos = m_SelectBoy[boy].transform.localPosition;
                        localPos.y = -100;
                        m_SelectBoy[boy].transform.localPosition = localPos;
                        m_SelectBoy[boy].InitSelectItem(player.RoleAttr.RoleID, this);
                        boy++;
                    }
                    else
                    {
                        pos = m_MainCamera.ScreenToWorldPoint(stage.GetTransScreenPos(player.transform.position));
                        pos.z = 0;
                        m_SelectGirl[girl - 2].transform.position = pos;
                        Vector3 localPos = m_SelectGirl[girl - 2].transform.localPosition;
                        localPos.y = -100;
                        m_SelectGirl[girl - 2].transform.localPosition = localPos;
                        m_SelectGirl[girl - 2].InitSelectItem(player.RoleAttr.RoleID, this);
                        girl++;
                    }

                } 
            }
        }
    }

    public void ShowSelectItem()
    {
        // Placing the markers again first keeps them in line with current player positions, and
        // each item still decides for itself whether to appear.
        InitSelectItem();
        if (LoveDance.Client.Logic.CommonLogicData.MainPlayer.RoleAttr.IsBoy)
        {
            foreach (HeartBeatSelectItem item in m_SelectGirl)
            {
                item.ShowSelectItem();
            }
        }
        else
        {
            foreach (HeartBeatSelectItem item in m_SelectBoy)
            {
                item.ShowSelectItem();
            }
        }
    }

    public void HideSelectItem()
    {
        foreach (HeartBeatSelectItem item in m_SelectGirl)
        {
            item.gameObject.SetActive(false);
        }

        foreach (HeartBeatSelectItem item in m_SelectBoy)
        {
            item.gameObject.SetActive(false);
        }
    }


    public void ShowSelectEffect()
    {
        List<HeartBeatTeamInfo> teamList = RoomData.GetHeartBeatTeamList();
        int selectNum = 0;
        byte selectTeamID = 0;

        foreach (HeartBeatTeamInfo teamInfo in teamList)
        {
            if (teamInfo.m_SelectEachOther)
            {
                // Range with int bounds excludes 2, giving 0 or 1. One draw per team is sent to
                // every member, so partners play the same animation.
                int randomSelect = Random.Range(0, 2);

                foreach(uint memberID in teamInfo.m_TeamMember)
                {
                    PlayerBase player = RoomData.GetRoomPlayerByID(memberID);

                    if (player != null)
                    {
                        player.SendMessage("RandomSelectAni", randomSelect, SendMessageOptions.DontRequireReceiver);
                    }
                }

                // When several teams match, only the last one's id is kept, but it is used only if
                // the count is exactly one. With no match or more than one, the camera is left as
                // is.
                selectTeamID = teamInfo.m_HeartBeatTeam;
                selectNum++;
            }
        }

        if (selectNum == 1 && CSceneBehaviour.Current != null)
        {
            StageScene stage = CSceneBehaviour.Current.GetComponent<StageScene>();
            if (stage != null)
            {
                SetCamera(stage.GetHeartBeatCameraTrans(selectTeamID));
            }
        }

    }

    /// <summary>
    /// A null transform clears the focus instead of focusing.
    /// </summary>
    void SetCamera(Transform trans)
    {
        if (CSceneBehaviour.Current != null)
        {
            if (trans != null)
            {
                CSceneBehaviour.Current.CameraInFocus(trans);
            }
            else
            {
                CSceneBehaviour.Current.CameraNoFocus();
            }
        }
    }
}
