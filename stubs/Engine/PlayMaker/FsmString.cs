// Stand-in of PlayMaker: a named string variable of a state machine.
using System;

namespace HutongGames.PlayMaker
{
    [Serializable]
    public class FsmString : NamedVariable
    {
        public string Value = "";
    }
}
