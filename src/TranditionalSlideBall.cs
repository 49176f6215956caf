/*
 * Forwards press, release and drag input to the target PlayMaker FSM as the events OnHeadPress,
 * OnDrop and OnDrag.
 */
using UnityEngine;

public class TranditionalSlideBall : MonoBehaviour {

    public PlayMakerFSM targetFSM;
    void OnPress(bool bPressed)
    {
        if (bPressed)
        {
            targetFSM.SendEvent("OnHeadPress");
        }
        else
        {
            targetFSM.SendEvent("OnDrop");
        }
    }

    void OnDrag()
    {
        targetFSM.SendEvent("OnDrag");
    }
}
