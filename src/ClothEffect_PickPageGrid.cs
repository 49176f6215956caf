/*
 * Places pooled item objects into fixed slot transforms by index.
 */
using UnityEngine;

public class ClothEffect_PickPageGrid : MonoBehaviour
{
    [SerializeField]
    private Transform[] m_ItemArray;



    /// <summary>
    /// An index past the slots leaves the object where it is. Otherwise the object is reparented
    /// with zero offset and unit scale.
    /// </summary>
    public void AddItemToGrid(GameObject go, int index)
    {
        if (index >= m_ItemArray.Length)
        {
            return;
        }
        Transform parent = m_ItemArray[index];
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
}
