// Stand-in of PlayMaker: a named int variable of a state machine.
using System;

namespace HutongGames.PlayMaker
{
    [Serializable]
    public class FsmInt : NamedVariable
    {
        public int Value = 0;
    }
}
