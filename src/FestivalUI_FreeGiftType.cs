using UnityEngine;

/// <summary>
/// One free gift slot of the festival window; its button sends OnClickFreeGiftBtn with this object,
/// and the window asks for the gift of FreeGiftType.
/// </summary>
public class FestivalUI_FreeGiftType : MonoBehaviour
{
    private byte m_FreeGiftType = 0;

    public byte FreeGiftType
    {
        get { return m_FreeGiftType; }
    }

    public void SetFreeGift(byte giftType)
    {
        m_FreeGiftType = giftType;
    }
}
