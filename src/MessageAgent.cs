/*
 * Relays an item click as OnClick to each child of m_Target.
 */
using UnityEngine;
using LoveDance.Client.Common;

public class MessageAgent : MonoBehaviour 
{
    #region Field

    [SerializeField]
    private Transform m_Target;

    #endregion

    #region Private Method

    /// <summary>
    /// BroadcastMessage reaches each child and all of its descendants. DontRequireReceiver avoids
    /// errors where no component handles OnClick.
    /// </summary>
    private void OnItemClick()
    {
        for (int i = 0; i < m_Target.childCount; ++i)
        {
            m_Target.GetChild(i).BroadcastMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion
}
