using LoveDance.Client.Common;
using UnityEngine;

/// <summary>
/// A seat mark on the room screen: which seat it is, and where the action menu of its player
/// opens from it.
/// </summary>
public class RoomUI_PlayerPosition : MonoBehaviour
{
    [SerializeField]
    private RoleRoomType m_PlayerType = RoleRoomType.Dancer;
    [SerializeField]
    private int m_PlayerPos = 0;
    [SerializeField]
    private Vector3 m_HeadOffset = Vector3.zero;

    public RoleRoomType PlayerType
    {
        get { return m_PlayerType; }
    }

    public int PlayerPos
    {
        get { return m_PlayerPos; }
    }

    public Vector3 HeadOffset
    {
        get { return m_HeadOffset; }
    }
}
