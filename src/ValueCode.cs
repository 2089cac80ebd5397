/*
 * Values run from Ass as 1 to Koenig as 13; Alle (0) is what AuslageV treats as no restriction and
 * what Ablage48 sets below an Ass.
 */
namespace AltaNor {
    public enum ValueCode {
        Alle, Ass, Zwei, Drei, Vier, Fuenf, Sechs, Sieben, Acht, Neun, Zehn, Bube, Dame, Koenig
    };
}
