using UnityEngine;

/// <summary>
/// A spot under the activity pictures, lit for the picture shown; a click shows its picture (the
/// receiver's OnClickPicSpot).
/// </summary>
public class ActivityUI_PictureSpotItem : DragpanelItem
{
    [SerializeField]
    private GameObject m_Light;

    public int m_PicSpotIndex = 0;
    private GameObject m_Receiver = null;

    public void SetSpot(int index, GameObject receiver)
    {
        m_PicSpotIndex = index;
        m_Receiver = receiver;
    }

    public void SetLight(bool isLight)
    {
        m_Light.SetActive(isLight);
    }

    private void OnClick()
    {
        if (m_Receiver != null)
        {
            m_Receiver.SendMessage("OnClickPicSpot", gameObject);
        }
    }
}
