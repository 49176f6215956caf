// Stand-in of PlayMaker: the component that holds a state machine.
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// No states run here; the events sent to it are recorded, its variables keep what is set, and the plain
/// actions a view declares for an event run (FsmAction).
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

    bool m_Restart = false;

    /// <summary>
    /// The machine enters its first state: the actions a view declares for "Start" run.
    /// </summary>
    void Start()
    {
        fsm.Start();
        RunActions("Start");
    }

    /// <summary>
    /// As PlayMaker resets a machine on disable by default, a machine whose object is disabled starts again
    /// when it is enabled.
    /// </summary>
    void OnDisable()
    {
        m_Restart = fsm.Started;
        fsm.Stop();
    }

    void OnEnable()
    {
        if (m_Restart)
        {
            m_Restart = false;
            Start();
        }
    }

    /// <summary>
    /// What the machine does on its events (FsmAction.cs).
    /// </summary>
    public FsmAction[] m_Actions = new FsmAction[0];

    public void SendEvent(string eventName)
    {
        fsm.Event(eventName);
        RunActions(eventName);
    }

    void RunActions(string eventName)
    {
        foreach (FsmAction action in m_Actions)
        {
            if (action.Event == eventName)
            {
                action.Run(this);
            }
        }
    }

    /// <summary>
    /// A tap on the machine's object, as PlayMaker's NGUI event proxy hands it on.
    /// </summary>
    void OnClick()
    {
        SendEvent("OnClick");
    }
}
