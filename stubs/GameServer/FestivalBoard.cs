// Stand-in of the game server: a role's festival, free gifts taken once each and wishes paid with wish cards.
using System.Collections.Generic;

namespace GameServer
{
    public class FestivalBoard
    {
        /// <summary>
        /// The festival has started (the seconds to its start, as the role is told at login), so its
        /// blessing runs.
        /// </summary>
        public const int SecondsToStart = 0;
        public const uint WishCard = 31024;
        public const int CardsPerWish = 1;
        public const int WishMoney = 200;
        /// <summary>
        /// The amusement scene of the festival's rooms.
        /// </summary>
        public const int AmuseSceneID = 1;

        private readonly List<byte> m_Gifts = new List<byte> { 1, 2, 3 };
        private int m_nWishes = 3;

        /// <summary>
        /// Gift n gives 100 times n gold.
        /// </summary>
        public static int GiftMoney(byte index)
        {
            return 100 * index;
        }

        public List<byte> Gifts
        {
            get { return m_Gifts; }
        }

        public int Wishes
        {
            get { return m_nWishes; }
        }

        public bool TakeGift(byte index)
        {
            return m_Gifts.Remove(index);
        }

        /// <summary>
        /// Null on success, the wish card used up (Count lowered); else the FestivalWishError.
        /// </summary>
        public FestivalWishError? Wish(Role role, out RoleItem card)
        {
            card = role.Items.Find(item => item.Type == WishCard && item.Count >= CardsPerWish);
            if (m_nWishes <= 0)
            {
                return FestivalWishError.NoWishCount;
            }
            if (card == null)
            {
                return FestivalWishError.InsufficientCoupons;
            }
            card.Count -= CardsPerWish;
            if (card.Count == 0)
            {
                role.Items.Remove(card);
                card = new RoleItem { Column = card.Column, Index = card.Index };
            }
            m_nWishes--;
            return null;
        }
    }
}
