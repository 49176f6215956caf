/*
 * Hands each rainbow item its progress value by index. The process array needs at least as many
 * entries as m_ArrayRainBowItem, which holds seven by default.
 */
using UnityEngine;

public class ClothEffect_Rainbow : MonoBehaviour {
	
	[SerializeField]
	private ClothEffect_RainBowItem[]	m_ArrayRainBowItem = new ClothEffect_RainBowItem[7];

    public void InitRainbow(ushort[] process)
    {
        for (int i = 0; i < m_ArrayRainBowItem.Length; i++)
        {
            m_ArrayRainBowItem[i].InitItem(process[i]);
        }
    }
}
