/*
 * Binds one selection marker to a room player. It appears only for a known dancer, and choosing it
 * sends the partner choice to the server and hides all markers through its HeartBeatSelectControl.
 */
using UnityEngine;
using LoveDance.Client.Network;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Room;


public class HeartBeatSelectItem : MonoBehaviour {

    [SerializeField] ParticleSystem m_SelectParticle;

    bool m_Valid = false;
    uint m_RoleID = 0;

    HeartBeatSelectControl m_Control;

    public void InitSelectItem(uint roleId, HeartBeatSelectControl control)
    {
        // A zero id leaves the item's earlier state unchanged.
        if (roleId != 0)
        {
            m_Valid = true;
            m_RoleID = roleId;
            m_Control = control;
        }
    }

    public void ShowSelectItem()
    {
        // The player must still be in the room as a dancer at show time, not only when the item
        // was bound.
        RoomPlayer roomPlayer = RoomData.GetPlayerInfoByID(RoleRoomType.Dancer, m_RoleID);
        if (m_Valid && roomPlayer != null)
        {
            this.gameObject.SetActive(true);
        }   
    }

   
    void OnSelectPartner()
    {
        if (m_Valid)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_SelectPartner() 
                                    { m_PartnerID = this.m_RoleID });
            m_Control.HideSelectItem();
        }
    }


    // Use this for initialization
    void Start () {
        // Matches the particle's scale to the root's scale.
        Vector3 scale = Vector3.one;
        scale = CommonFunc.GetRootScale(m_SelectParticle.gameObject);

        m_SelectParticle.transform.localScale = scale;
    }
}
