// Stand-in of PlayMaker: the component that holds a state machine.
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// No states run here; the events sent to it are recorded and its variables keep what is set. What a
/// state's actions would call at its end is given by the view as "Event=Method" pairs (m_EventMessages):
/// an event sent sends its methods to the object at once.
/// </summary>
public class PlayMakerFSM : MonoBehaviour
{
    [SerializeField] Fsm fsm = new Fsm();
    [SerializeField] string[] m_EventMessages = new string[0];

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
        foreach (string pair in m_EventMessages)
        {
            int split = pair.IndexOf('=');
            if (split > 0 && pair.Substring(0, split) == eventName)
            {
                SendMessage(pair.Substring(split + 1), SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
