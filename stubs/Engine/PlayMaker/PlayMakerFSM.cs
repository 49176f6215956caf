// Stand-in of PlayMaker: the component that holds a state machine.
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// No states run here; the events sent to it are recorded and its variables keep what is set.
/// </summary>
public class PlayMakerFSM : MonoBehaviour
{
    [SerializeField] Fsm fsm = new Fsm();

    public Fsm Fsm
    {
        get { return fsm; }
    }

    public string FsmName
    {
        get { return fsm.Name; }
        set { fsm.Name = value; }
    }

    public FsmVariables FsmVariables
    {
        get { return fsm.Variables; }
    }

    void Start()
    {
        fsm.Start();
    }

    public void SendEvent(string eventName)
    {
        fsm.Event(eventName);
    }
}
