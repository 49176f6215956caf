/*
 * Shows a panel that asks a PartPlayer to render a role camera into the area between two marker
 * transforms.
 */
using UnityEngine;

public class ClothEffect_PreviewCtrl : MonoBehaviour {

    #region Public Method

    /// <summary>
    /// Uses a field of view of 18.
    /// </summary>
    public void Show(LoveDance.Client.Common.ItemCloth_Type clothType, PartPlayer partPlayer)
    {
        Show(clothType, partPlayer, 18);
    }

    /// <summary>
    /// The panel is activated before the camera is created. The top-left and bottom-right marker
    /// positions bound the view on the UI layer.
    /// </summary>
    public void Show(LoveDance.Client.Common.ItemCloth_Type clothType, PartPlayer partPlayer, float fieldOfView)
    {
        gameObject.SetActive(true);
        partPlayer.CreateUIRoleCamera(clothType, m_PlayerTL.position, m_PlayerBR.position,
            m_MainCamera, LoveDance.Client.Common.GameLayer.UI, fieldOfView);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    #endregion

    #region Field

    [SerializeField]
    private Camera m_MainCamera;
    [SerializeField]
    private PlayerScrutinizeControl m_PlayerControl;
    [SerializeField]
    private Transform m_PlayerTL;
    [SerializeField]
    private Transform m_PlayerBR;

    #endregion
}
