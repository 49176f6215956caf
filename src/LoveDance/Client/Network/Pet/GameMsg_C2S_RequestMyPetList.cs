/*
 * Sends a paging request for the player's pet list.
 */
namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// A page of m_nRequestCount of the role's pets.
    /// </summary>
    public class GameMsg_C2S_RequestMyPetList : GameMsgBase
    {
        public int m_nRequestPage = 0;
        public int m_nRequestCount = 0;

        public GameMsg_C2S_RequestMyPetList()
            : base((int)GameMsgType.MSG_C2S_RequestMyPetList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Eight bytes: the page index first, then the count per page; swapping them would
            // request a different slice.
            DataOut.PutInt(m_nRequestPage);
            DataOut.PutInt(m_nRequestCount);

            return true;
        }
    }
}
