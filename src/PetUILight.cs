/*
 * Sets up the lights used for a pet in UI: it limits them to one layer and resets the light root's
 * transform.
 */
using UnityEngine;

public class PetUILight : MonoBehaviour
{
    [SerializeField]
    private Transform m_PetLightTran;
    [SerializeField]
    private Light[] m_LightArr;

    public void SetLightCullingMask(LoveDance.Client.Common.GameLayer targetLayer)
    {
        for (int i = 0, len = m_LightArr.Length; i < len; ++i)
        {
            // One bit per layer; for example, layer 8 gives a mask of 256, so each light affects
            // only that layer.
            m_LightArr[i].cullingMask = 1 << (int)targetLayer;
        }
    }

    public void ResponseLight()
    {
        // Position is set in world space, while scale and rotation are set locally.
        m_PetLightTran.position = Vector3.zero;
        m_PetLightTran.localScale = Vector3.one;
        m_PetLightTran.localRotation = Quaternion.identity;
    }
}
