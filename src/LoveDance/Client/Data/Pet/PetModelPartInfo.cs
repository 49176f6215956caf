using System.Collections.Generic;
using LoveDance.Client.Common;

namespace LoveDance.Client.Data.Pet
{
    /// <summary>
    /// One part of a pet model: its slot, its model file, and the material and texture pairs it
    /// uses (material name to texture name). Two parts are equal when all three match.
    /// </summary>
    public class PetModelPartInfo
    {
        public PetCloth_Type ClothType = PetCloth_Type.Begin;
        public string ModelName = string.Empty;
        public Dictionary<string, string> MatMap = new Dictionary<string, string>();

        public override bool Equals(object obj)
        {
            PetModelPartInfo other = obj as PetModelPartInfo;
            if (other == null || other.ClothType != ClothType || other.ModelName != ModelName || other.MatMap.Count != MatMap.Count)
            {
                return false;
            }
            foreach (KeyValuePair<string, string> kv in MatMap)
            {
                string texture;
                if (!other.MatMap.TryGetValue(kv.Key, out texture) || texture != kv.Value)
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            return ((int)ClothType * 31) ^ (ModelName ?? string.Empty).GetHashCode();
        }
    }
}
