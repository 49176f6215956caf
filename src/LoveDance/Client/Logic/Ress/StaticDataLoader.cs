using System;
using System.IO;
using UnityEngine;

namespace LoveDance.Client.Logic.Ress
{
    /// <summary>
    /// Loads one static data table through TxtDataLoader and hands it to the table's parser, e.g.
    /// new StaticDataLoader(ItemDataMgr.ParseItemData).Load(...).
    /// </summary>
    public class StaticDataLoader : TxtDataLoader
    {
        private readonly Action<Stream> m_Parser;

        public StaticDataLoader(Action<Stream> parser)
        {
            m_Parser = parser;
        }

        public override void LoadDataFromBuffer(byte[] bytes)
        {
            if (null != bytes && bytes.Length > 0)
            {
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    m_Parser(stream);
                }
            }
            else
            {
                Debug.LogError("StaticDataLoader, Load txt Error");
            }
        }
    }
}
