/*
 * Static data record contract: a uint ID and a bool-returning Load from an XQFileStream.
 */
using LoveDance.Client.Common;

namespace LoveDance.Client.Data
{
    public interface IStaticDataBase
    {
        uint ID { get; }

        bool Load(XQFileStream file);
    }
}
