// Stand-in of the game server: recharge, first recharge and VIP. A recharge goes to the payment stand-in,
// which answers unpaid, so no money is added; the role's VIP state is kept here.
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Role
    {
        public ushort VipLevel;
    }
}
