/*
 * Pet clothing slots indexed from 0, Hair first.
 */
namespace LoveDance.Client.Common
{
    public enum PetCloth_Type
    {
        /// <summary>
        /// Begin is -1, below the first slot.
        /// </summary>
        Begin = 0 - 1,
        Hair = 0,
        Face,
        Body,
        Gloves,
        Leg,
        Cap,
        Facial_Content,
        Shoulders,
        Wing,
        LeftHand,
        RightHand,
        Wrist,
        Hip,
        Socks,
        Feet,
        Skin,
        Transform,
        Suit,
        DefaultBody,
        LeftEar,
        RightEar,
        /// <summary>
        /// MaxNumber is 21, one past RightEar at 20.
        /// </summary>
        MaxNumber
    }
}
