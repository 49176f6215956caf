/*
 * Fills the room header's labels and icons from the values passed in and keeps no state. Each part
 * is updated on its own by the caller.
 */
using UnityEngine;

/// <summary>
/// The room's number, name, lock and colour; only the host gets the settings button.
/// </summary>
public class RoomUI_RoomInfomation : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LblRoomID = null;
    [SerializeField]
    private UILabel m_LblRoomName = null;
    [SerializeField]
    private UISprite m_SprLock = null;
    [SerializeField]
    private UISprite m_SprRoomColor = null;
    [SerializeField]
    private UIImageButton m_BtnRoomSet = null;

    public void UpdateRoomInfo(uint roomID, string roomName)
    {
        m_LblRoomID.text = roomID.ToString();
        m_LblRoomName.text = roomName;
    }

    public void UpdateRoomLock(bool bHasPwd)
    {
        m_SprLock.gameObject.SetActive(bHasPwd);
    }

    public void ChangeRoomColor(byte roomColor)
    {
        // The sprite name ends in the colour number, so colour 3 gives "Room_Color_3". The atlas
        // needs a sprite for every colour sent.
        m_SprRoomColor.spriteName = "Room_Color_" + roomColor;
    }

    public void SetAuthority(bool bIsHost)
    {
        // Everyone but the host loses the settings button.
        m_BtnRoomSet.gameObject.SetActive(bIsHost);
    }
}
