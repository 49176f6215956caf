/*
 * Adds a list of tried-on clothing ids to a social share record. doEncode writes it for sending as
 * a ushort count followed by one uint per id. This doEncode writes none of the base record's
 * fields.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Share;

namespace LoveDance.Client.Logic.Share
{
    /// <summary>
    /// The clothes tried on in a shared mall photo.
    /// </summary>
    public class ActivityMallShareData : ActivitySocialShareData
    {
        public List<uint> m_ListFittingCloth = new List<uint>();

        public override void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_ListFittingCloth.Count);
            for (int i = 0; i < m_ListFittingCloth.Count; i++)
            {
                DataOut.PutUInt(m_ListFittingCloth[i]);
            }
        }
    }
}
