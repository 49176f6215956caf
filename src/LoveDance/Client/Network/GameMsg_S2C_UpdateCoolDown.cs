/*
 * Decodes a cooldown update, passing the whole body to ItemCoolDown.doDecode.
 */
using LoveDance.Client.Logic.CoolDownData;

namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_UpdateCoolDown : GameMsgBase
    {
        /// <summary>
        /// One ItemCoolDown per message instance, created with it.
        /// </summary>
        public ItemCoolDown m_ItemCoolDown = new ItemCoolDown();

        public GameMsg_S2C_UpdateCoolDown()
            : base((int)GameMsgType.MSG_S2C_UpdateCoolDown)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Nothing else is read, so the cooldown data must fill the body.
            m_ItemCoolDown.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateCoolDown();
        }
    }
}
