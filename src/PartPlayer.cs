using System.Collections;
using LoveDance.Client.Common;
using UnityEngine;

/// <summary>
/// One cloth alone on a stand (no body), with a cloth effect, as the cloth effect screens preview
/// it; its UI camera frames the cloth's slot.
/// </summary>
public class PartPlayer : MonoBehaviour
{
    private GameObject m_Part = null;
    private GameObject m_Effect = null;
    private Camera m_UIRoleCamera = null;

    public static PartPlayer CreatePartPlayer()
    {
        GameObject go = new GameObject("PartPlayer");
        return go.AddComponent<PartPlayer>();
    }

    /// <summary>
    /// Shows the cloth resource in its seven-colour colour with the effect (0: none) of the sex.
    /// </summary>
    public IEnumerator Load(int clothColor, string partRes, ItemCloth_Type clothType, uint effectId, bool isBoy)
    {
        Release();
        yield return null;
        m_Part = new GameObject(partRes);
        m_Part.transform.parent = transform;
        m_Part.transform.localPosition = Vector3.zero;
        if (effectId != 0)
        {
            m_Effect = new GameObject("ClothEffect_" + effectId + (isBoy ? "_boy" : "_girl") + (clothColor > 0 ? "_" + clothColor : string.Empty));
            m_Effect.transform.parent = m_Part.transform;
        }
    }

    public void Release()
    {
        if (m_Part != null)
        {
            Object.Destroy(m_Part);
            m_Part = null;
            m_Effect = null;
        }
    }

    /// <summary>
    /// A camera drawing the stand into the screen rect between the two world corners (seen through
    /// ca), aimed at the height of the slot.
    /// </summary>
    public void CreateUIRoleCamera(ItemCloth_Type clothType, Vector3 topLeft, Vector3 bottomRight, Camera ca, GameLayer targetLayer, float fieldOfView)
    {
        if (m_UIRoleCamera == null)
        {
            GameObject cameraObject = new GameObject("UIRoleCamera");
            cameraObject.transform.parent = transform;
            m_UIRoleCamera = cameraObject.AddComponent<Camera>();
        }
        float height = clothType == ItemCloth_Type.ItemCloth_Type_Hair || clothType == ItemCloth_Type.ItemCloth_Type_Face || clothType == ItemCloth_Type.ItemCloth_Type_Cap ? 1.6f
            : clothType == ItemCloth_Type.ItemCloth_Type_Leg || clothType == ItemCloth_Type.ItemCloth_Type_Feet ? 0.4f : 1f;
        m_UIRoleCamera.transform.localPosition = new Vector3(0f, height, 7.3f);
        m_UIRoleCamera.clearFlags = CameraClearFlags.Nothing;
        m_UIRoleCamera.depth = ca.depth;
        m_UIRoleCamera.cullingMask = 1 << (int)targetLayer;
        m_UIRoleCamera.fieldOfView = fieldOfView;
        Vector3 topLeftPos = ca.WorldToScreenPoint(topLeft);
        Vector3 bottomRightPos = ca.WorldToScreenPoint(bottomRight);
        m_UIRoleCamera.rect = new Rect(topLeftPos.x / Screen.width, bottomRightPos.y / Screen.height,
            (bottomRightPos.x - topLeftPos.x) / Screen.width, (topLeftPos.y - bottomRightPos.y) / Screen.height);
        CommonFunc.SetLayer(gameObject, targetLayer, true);
    }

    public void DestroyPlayer()
    {
        Object.Destroy(gameObject);
    }
}
