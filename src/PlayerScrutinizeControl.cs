using UnityEngine;

/// <summary>
/// Sits on the collider over a shown role: dragging across it turns the role about its up axis.
/// </summary>
public class PlayerScrutinizeControl : MonoBehaviour
{
    /// <summary>
    /// Degrees turned per pixel dragged.
    /// </summary>
    public float m_RotateSpeed = 0.5f;

    private PlayerBase m_TargetPlayer = null;

    public PlayerBase TargetPlayer
    {
        get { return m_TargetPlayer; }
        set { m_TargetPlayer = value; }
    }

    void OnDrag(Vector2 delta)
    {
        if (m_TargetPlayer != null)
        {
            Vector3 angles = m_TargetPlayer.transform.localEulerAngles;
            angles.y -= delta.x * m_RotateSpeed;
            m_TargetPlayer.transform.localEulerAngles = angles;
        }
    }
}
