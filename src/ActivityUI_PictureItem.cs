/*
 * Sets an activity's picture on a list cell. The texture is loaded asynchronously by name through
 * IconLoader, and the cell keeps that name so it can drop late loads and give the texture back. A
 * click passes the activity type to the receiver.
 */
using UnityEngine;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic.Activity;

/// <summary>
/// An open activity's picture in the activity building; a click opens the activity centre on it
/// (the receiver's OnClickPicture with the activity type).
/// </summary>
public class ActivityUI_PictureItem : DragpanelItem
{
    [SerializeField]
    private UITexture m_Picture;

    public AllActivityInfo m_ActInfo = null;
    private GameObject m_Receiver = null;
    private string m_strTexName = string.Empty;

    public void SetInfo(AllActivityInfo info, GameObject receiver)
    {
        // The texture held for the previous activity is given back before its name is overwritten.
        ReleaseTex();
        m_ActInfo = info;
        m_Receiver = receiver;
        m_strTexName = info.m_PictureName;
        IconLoader.LoadTextureAsync(m_strTexName, OnLoadTex);
    }

    private void OnLoadTex(string texName)
    {
        // A load for an earlier picture that finishes after SetInfo has moved on carries the old
        // name, so it is ignored.
        if (texName == m_strTexName)
        {
            m_Picture.mainTexture = IconLoader.GetTexture(texName);
        }
    }

    public void ReleaseTex()
    {
        if (!string.IsNullOrEmpty(m_strTexName))
        {
            m_Picture.mainTexture = null;
            IconLoader.ReleaseTexture(m_strTexName, null);
            // Clearing the name makes a second ReleaseTex do nothing.
            m_strTexName = string.Empty;
        }
    }

    private void OnClick()
    {
        if (m_Receiver != null && m_ActInfo != null)
        {
            m_Receiver.SendMessage("OnClickPicture", m_ActInfo.m_ActivityType);
        }
    }
}
