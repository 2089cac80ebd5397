/*
 * Suit codes cast from the library's suit query in BaseCard.Suit; Ablage48 assigns them to empty
 * columns.
 */
namespace AltaNor
{
    public enum SuitCode { Karo = 2, Herz = 3, Pik = 4, Kreuz = 1};
}
