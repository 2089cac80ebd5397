/*
 * Card colour as cast from the library's colour query in BaseCard.Color.
 */
namespace AltaNor {
    public enum ColorCode { Schwarz = 1, Rot = 2};
}
