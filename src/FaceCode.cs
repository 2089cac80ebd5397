/*
 * Face state; BaseCard.Face writes 1 for FaceUp and 0 for anything else.
 */
namespace AltaNor
{
    public enum FaceCode { FaceDown = 0, FaceUp = 1 };
}
