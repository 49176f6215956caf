using UnityEngine;

/// <summary>
/// Sits on a role's body and names its root bone, which pivots and studio poses follow.
/// </summary>
public class PlayerBone : MonoBehaviour
{
    public Transform m_RootBone;
}
