using UnityEngine;

namespace LoveDance.Client.Logic
{
    /// <summary>
    /// An effect loaded by name through EffectLoader: EffectMain is its instance, EffectAux a
    /// second instance some effects have.
    /// </summary>
    public class EffectBase
    {
        public string EffectName = null;
        public GameObject EffectMain = null;
        public GameObject EffectAux = null;
    }
}
