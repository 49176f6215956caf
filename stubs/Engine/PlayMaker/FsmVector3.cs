// Stand-in of PlayMaker: a named Vector3 variable of a state machine.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    [Serializable]
    public class FsmVector3 : NamedVariable
    {
        public Vector3 Value = Vector3.zero;
    }
}
