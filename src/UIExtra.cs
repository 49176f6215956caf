/*
 * Holds a serialized TipsBoxControl reference and has no behaviour of its own.
 */
using UnityEngine;

public class UIExtra : MonoBehaviour
{
    [SerializeField]
    private TipsBoxControl m_TipsBox;
}
