// Stand-in of PlayMaker: a state machine.
using System;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// Runs no states: records whether it is started and the last event sent to it, and holds its variables.
    /// </summary>
    [Serializable]
    public class Fsm
    {
        public string Name = "FSM";
        public FsmVariables Variables = new FsmVariables();
        bool m_Started = false;
        string m_LastEvent;

        public bool Started
        {
            get { return m_Started; }
        }

        /// <summary>
        /// The name of the last event sent to the machine, null before the first.
        /// </summary>
        public string LastEvent
        {
            get { return m_LastEvent; }
        }

        public void Start()
        {
            m_Started = true;
        }

        public void Stop()
        {
            m_Started = false;
        }

        public void Event(string eventName)
        {
            m_LastEvent = eventName;
        }

        public FsmBool GetFsmBool(string name)
        {
            return Variables.GetFsmBool(name);
        }

        public FsmInt GetFsmInt(string name)
        {
            return Variables.GetFsmInt(name);
        }
    }
}
