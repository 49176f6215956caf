using UnityEngine;

/// <summary>
/// Sits on the collider over a shown pet: dragging across it turns the pet about its up axis.
/// </summary>
public class PetScrutinizeControl : MonoBehaviour
{
    public float m_RotateSpeed = 0.5f;

    private Pet m_TargetPet = null;
    private int m_nCameraKey = 0;

    /// <summary>
    /// The pet to turn and the key of the UI camera showing it.
    /// </summary>
    public void InitControl(Pet pet, int cameraKey)
    {
        m_TargetPet = pet;
        m_nCameraKey = cameraKey;
    }

    public void ClearControl()
    {
        m_TargetPet = null;
        m_nCameraKey = 0;
    }

    void OnDrag(Vector2 delta)
    {
        if (m_TargetPet != null && m_TargetPet.GetCameraByKey(m_nCameraKey) != null)
        {
            Vector3 angles = m_TargetPet.transform.localEulerAngles;
            angles.y -= delta.x * m_RotateSpeed;
            m_TargetPet.transform.localEulerAngles = angles;
        }
    }
}
