using System.Windows.Forms;
using AltaNor;
using Example;
using Xunit;

namespace AltaNor.Tests
{
    /// <summary>
    /// The one pool a process may have, built as a game builds it; every test shares it.
    /// </summary>
    public class TestSpiel : BeispielPatience
    {
        public static readonly TestSpiel Spiel = new TestSpiel();
        private TestSpiel() : base(new Form()) { }
        public QCard32Pool Pool { get { return qc; } }
        /// <summary>
        /// Resets every card's native state, as a new deck does, and hands on the pool.
        /// </summary>
        public static QCard32Pool Neu()
        {
            new KartenPaket(Spiel.qc, 2, -500, -500).NewDeck(1);
            return Spiel.qc;
        }
    }

    public class SpielTests
    {
        private readonly TestSpiel g = TestSpiel.Spiel;

        [Fact]
        public void ZweiterPoolWirdAbgelehntUndLaesstDenTischStehen()
        {
            g.Pool[7].Face = FaceCode.FaceUp;
            g.Pool[7].User3 = 42;
            Assert.Throws<QCard32Exception>(() => new QCard32Pool(new Form().Handle));
            Assert.Equal(FaceCode.FaceUp, g.Pool[7].Face);
            Assert.Equal(42, g.Pool[7].User3);
        }

        [Fact]
        public void SpielTeiltAusUndZiehtNachDenRegeln()
        {
            g.SpielStarten(1);
            Assert.Equal(24, g.Talon.CardCount);
            for (int c = 0; c < 7; c++) {
                Assert.Equal(c + 1, g.Auslage.CardCount(c));
                Assert.Equal(FaceCode.FaceUp, g.Auslage.TopMostCard(c).Face);
            }
            Assert.Equal(FaceCode.FaceDown, g.Auslage.ActualCard(6, 5).Face);
            g.StartZiehen(20, 20);
            Card k = g.Keller.TopMostCard();
            Assert.Equal(24, k.CardNr);
            Assert.Equal(FaceCode.FaceUp, k.Face);

            // Karo Bube does not go on Pik Koenig: back onto the reserve.
            g.StartZiehen(100, 20);
            g.WeiterZiehen(30, 200);
            g.EndeZiehen(30, 200);
            Assert.Same(k, g.Keller.TopMostCard());
            Assert.Equal(k.PicX, g.Pool[24].X);
            Assert.Equal(k.PicY, g.Pool[24].Y);

            // Pik Bube (column 1) goes on Herz Dame (column 4); Pik Dame beneath turns face up.
            g.StartZiehen(90, 150);
            g.WeiterZiehen(300, 280);
            g.EndeZiehen(320, 300);
            Assert.Equal(50, g.Auslage.TopMostCard(4).CardNr);
            Assert.Equal(6, g.Auslage.CardCount(4));
            Assert.Equal(51, g.Auslage.TopMostCard(1).CardNr);
            Assert.Equal(FaceCode.FaceUp, g.Auslage.TopMostCard(1).Face);
        }
    }
}
