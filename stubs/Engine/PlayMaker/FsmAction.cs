// Stand-in of PlayMaker: what a state machine does on an event. The machine's asset (its states and their
// actions) is not here; a view declares, per event, the plain effects that the client reads back: a variable
// set, an object shown or hidden, messages to the machine's object, an event passed to another machine.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    [Serializable]
    public class FsmAction
    {
        /// <summary>
        /// The event that runs it ("OnClick" for a tap on the machine's object, "Start" when the machine starts).
        /// </summary>
        public string Event = "";
        /// <summary>
        /// A bool variable set to Value, or flipped where Toggle; Show and Hide then follow it.
        /// </summary>
        public string Bool = "";
        public bool Value = false;
        public bool Toggle = false;
        /// <summary>
        /// An int variable set to IntValue.
        /// </summary>
        public string Int = "";
        public int IntValue = 0;
        /// <summary>
        /// Shown while the bool (or Value, without one) is true.
        /// </summary>
        public GameObject Show;
        /// <summary>
        /// Hidden while the bool (or Value) is true.
        /// </summary>
        public GameObject Hide;
        /// <summary>
        /// Sent, in order, to the machine's object.
        /// </summary>
        public string[] Messages = new string[0];
        /// <summary>
        /// Passed on to another machine.
        /// </summary>
        public PlayMakerFSM SendTo;
        public string SendEvent = "";

        internal void Run(PlayMakerFSM owner)
        {
            bool state = Value;
            if (Bool.Length > 0)
            {
                FsmBool variable = owner.FsmVariables.GetFsmBool(Bool);
                variable.Value = Toggle ? !variable.Value : Value;
                state = variable.Value;
            }
            if (Int.Length > 0)
            {
                owner.FsmVariables.GetFsmInt(Int).Value = IntValue;
            }
            if (Show != null)
            {
                Show.SetActive(state);
            }
            if (Hide != null)
            {
                Hide.SetActive(!state);
            }
            foreach (string message in Messages)
            {
                owner.gameObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);
            }
            if (SendTo != null && SendEvent.Length > 0)
            {
                SendTo.SendEvent(SendEvent);
            }
        }
    }
}
