using System.IO;
using LoveDance.Client.Data.StaticData;

namespace LoveDance.Client.Logic.Ress
{
    /// <summary>
    /// Adds the items the server sends (GameMsg_S2C_SynExtendItemBinData: rows of the item table's format) to
    /// the item table.
    /// </summary>
    public class CItemInfoDataLoader
    {
        public void AddDataFromBuffer(byte[] bytes)
        {
            ItemDataMgr.AddItemData(new MemoryStream(bytes));
        }
    }
}
