using UnityEngine;

/// <summary>
/// The chat bubble over a pet; the prefab is kept in GlobalValue.s_PetChatBubble. It hangs over
/// the pet's head and shows only in the styles that want one.
/// </summary>
public class PetChatBubble : MonoBehaviour
{
    private Pet m_OwnPet = null;

    public void CreateChatBubble(Pet pet)
    {
        m_OwnPet = pet;
        transform.parent = pet.PetPivot.PivotLookCamera;
        transform.localPosition = new Vector3(0.0f, pet.PetHeight + 0.3f, 0.0f);
        transform.localRotation = Quaternion.identity;
        SwitchChatBubbleWorldType();
    }

    public void SwitchChatBubbleWorldType()
    {
        bool show = m_OwnPet != null && m_OwnPet.PetStyle != null && m_OwnPet.PetStyle.NeedChatBubble;
        gameObject.SetActive(show);
    }
}
