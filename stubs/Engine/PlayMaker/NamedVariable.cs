// Stand-in of PlayMaker: the base of the variables of a state machine.
using System;

namespace HutongGames.PlayMaker
{
    [Serializable]
    public abstract class NamedVariable
    {
        public string Name = "";
    }
}
