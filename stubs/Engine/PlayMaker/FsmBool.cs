// Stand-in of PlayMaker: a named bool variable of a state machine.
using System;

namespace HutongGames.PlayMaker
{
    [Serializable]
    public class FsmBool : NamedVariable
    {
        public bool Value = false;
    }
}
