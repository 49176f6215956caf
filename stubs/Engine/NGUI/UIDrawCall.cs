// Stand-in of NGUI: the draw call of a panel; only its clipping modes are named by the client.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping
    {
        None,
        HardClip,
        AlphaClip,
        SoftClip,
    }
}
