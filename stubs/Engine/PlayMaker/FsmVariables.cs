// Stand-in of PlayMaker: the named variables of a state machine.
using System;
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// The machine's asset that would declare them is not here, so a variable asked for by name is made (empty)
    /// the first time and kept from then on.
    /// </summary>
    [Serializable]
    public class FsmVariables
    {
        List<FsmBool> m_Bools = new List<FsmBool>();
        List<FsmInt> m_Ints = new List<FsmInt>();
        List<FsmString> m_Strings = new List<FsmString>();
        List<FsmVector3> m_Vector3s = new List<FsmVector3>();

        static T Find<T>(List<T> list, string name) where T : NamedVariable, new()
        {
            T found = list.Find(v => v.Name == name);
            if (found == null)
            {
                found = new T();
                found.Name = name;
                list.Add(found);
            }
            return found;
        }

        public FsmBool GetFsmBool(string name)
        {
            return Find(m_Bools, name);
        }

        public FsmBool FindFsmBool(string name)
        {
            return Find(m_Bools, name);
        }

        public FsmInt GetFsmInt(string name)
        {
            return Find(m_Ints, name);
        }

        public FsmInt FindFsmInt(string name)
        {
            return Find(m_Ints, name);
        }

        public FsmString GetFsmString(string name)
        {
            return Find(m_Strings, name);
        }

        public FsmString FindFsmString(string name)
        {
            return Find(m_Strings, name);
        }

        public FsmVector3 GetFsmVector3(string name)
        {
            return Find(m_Vector3s, name);
        }
    }
}
