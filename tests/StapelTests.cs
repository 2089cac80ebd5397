/*
 * Tests the pile classes on the shared, reset pool. KartenPaket shuffles by game number and deals
 * from its top. AuslageV places cards in columns and checks the move rules. Ablage48 checks
 * building up and down by suit and maps x positions to columns. LiFoStack disables the card
 * beneath its top. Each pile is built at coordinates of its own so the hit tests do not meet other
 * cards.
 */
using System.Linq;
using AltaNor;
using Xunit;

namespace AltaNor.Tests
{
    public class StapelTests
    {
        private readonly QCard32Pool qc = TestSpiel.Neu();

        [Fact]
        public void NewDeckMischtNachSpielnummer()
        {
            KartenPaket p = new KartenPaket(qc, 1, 3000, 10);
            // Deals game nr and returns each card's row in the pile (User4), from card 1 to card
            // 52.
            System.Func<int, int[]> Lage = nr => {
                p.NewDeck(nr);
                return Enumerable.Range(1, 52).Select(n => qc[n].User4).ToArray();
            };
            // Game 1 leaves the deck in order, the same game number gives the same order, another
            // number gives a different order, and every deal is a permutation of rows 0 to 51.
            Assert.Equal(Enumerable.Range(0, 52), Lage(1));
            Assert.Equal(Lage(7), Lage(7));
            Assert.NotEqual(Lage(7), Lage(8));
            Assert.Equal(Enumerable.Range(0, 52), Lage(8).OrderBy(r => r));
        }

        [Fact]
        public void TalonGibtKartenAbUndNimmtSieAuf()
        {
            KartenPaket p = new KartenPaket(qc, 1, 3000, 10);
            p.NewDeck(1);
            Assert.Equal(52, p.CardCount);
            // In game 1, card 52 ends on top, face down. After it is drawn, card 51 is the one hit
            // at the same point.
            Assert.Equal(FaceCode.FaceDown, qc[52].Face);
            Assert.Equal(52, qc.InitDrag(3010, 20));
            qc.AbortDrag();
            Card k = p.TopMostCard();
            Assert.Same(k, p.RemoveCard(FaceCode.FaceUp));
            Assert.Equal(FaceCode.FaceUp, k.Face);
            Assert.Equal(51, p.CardCount);
            Assert.Equal(51, qc.InitDrag(3010, 20));
            qc.AbortDrag();
            // AddCard puts a card back face down on top of the talon, at row 51 of 52.
            p.AddCard(k);
            Assert.Equal(FaceCode.FaceDown, k.Face);
            Assert.Equal(AreaCode.Talon, k.Area);
            Assert.Equal(51, k.PosR);
            Assert.Same(k, p.TopMostCard());
            p.Paint();
            // RemoveCard without an argument returns null on an empty talon, which ends the loop.
            // Paint must also cope with zero cards.
            while (p.RemoveCard() != null) { }
            Assert.Equal(0, p.CardCount);
            p.Paint();
        }

        [Fact]
        public void AuslageLegtSpaltenAnUndAb()
        {
            AuslageV a = new AuslageV(qc, 4, 74, 1000, 2000, 400);
            Card k1 = new Card(13), k2 = new Card(25), k3 = new Card(11);
            a.AddCard(k1, 2);
            a.AddRange(new[] { k2, k3 }, 2);
            Assert.Equal(3, a.CardCount(2));
            Assert.Same(k3, a.TopMostCard(2));
            Assert.Same(k2, a.ActualCard(2, 1));
            Assert.Null(a.ActualCard(2, 3));
            // The column x is the base plus column × spacing, 1000 + 2 × 74 = 1148. The row y is
            // 2000 + row × qc.Offset.
            Assert.Equal(1148, k3.PicX);
            Assert.Equal(2000 + 2 * qc.Offset, k3.PicY);
            Assert.Equal(AreaCode.Auslage, k3.Area);
            Assert.Equal(2, k3.PosC);
            Assert.Equal(2, k3.PosR);
            Assert.Equal(FaceCode.FaceUp, k3.Face);
            Assert.Equal(11, qc.InitDrag(1150, 2050));
            qc.AbortDrag();
            Assert.Equal(2, a.XToCol(k3.PicX + 70));
            a.Paint();

            // RemoveRange(1, 2) takes rows 1 onward of column 2, in order.
            Assert.Equal(new[] { k2, k3 }, a.RemoveRange(1, 2));
            Assert.Same(k1, a.RemoveCard(2));
            // RemoveCard on an empty column returns null.
            Assert.Null(a.RemoveCard(2));
            Assert.Equal(0, qc.InitDrag(1150, 2005));
            // The third argument sets the face; without it, cards are added face up, as k3 shows.
            a.AddCard(k1, 0, FaceCode.FaceDown);
            Assert.Equal(FaceCode.FaceDown, k1.Face);
            a.Clear();
            Assert.Null(a.TopMostCard(0));
        }

        [Fact]
        public void AuslageRegeln()
        {
            AuslageV a = new AuslageV(qc, 4, 74, 1000, 2000, 400);
            // IsDescendingChanging: empty column, with and without a start value
            Assert.True(a.IsDescendingChanging(new Card(2), 0));
            Assert.True(a.IsDescendingChanging(new Card(13), 0, ValueCode.Koenig));
            Assert.False(a.IsDescendingChanging(new Card(12), 0, ValueCode.Koenig));
            // nothing on an Ace
            a.AddCard(new Card(27), 1);
            Assert.False(a.IsDescendingChanging(new Card(1), 1));
            // on Herz Dame: Pik Bube, not Karo Bube nor Pik Zehn
            a.AddCard(new Card(38), 0);
            Assert.True(a.IsDescendingChanging(new Card(50), 0));
            Assert.False(a.IsDescendingChanging(new Card(24), 0));
            Assert.False(a.IsDescendingChanging(new Card(49), 0));
            // IsUpDownSuit on Herz Ass: Herz Zwei and Herz Koenig, not Pik Koenig
            Assert.True(a.IsUpDownSuit(new Card(28), 1));
            Assert.True(a.IsUpDownSuit(new Card(39), 1));
            Assert.False(a.IsUpDownSuit(new Card(52), 1));
            // Column 2 is empty, so with no start value any card is accepted.
            Assert.True(a.IsUpDownSuit(new Card(52), 2));
            // IsEnoughSpace with two empty columns: 1+2+1 on an occupied target, 1+1 on an empty one
            Assert.True(a.IsEnoughSpace(4, 0));
            Assert.False(a.IsEnoughSpace(5, 0));
            Assert.True(a.IsEnoughSpace(2, 2));
            Assert.False(a.IsEnoughSpace(3, 2));
            // the only empty column is the target: room for the one card that goes onto it
            a.AddCard(new Card(5), 3);
            // With one empty column left, only a single card can move onto another empty column.
            Assert.True(a.IsEnoughSpace(1, 2));
            Assert.False(a.IsEnoughSpace(2, 2));
        }

        [Fact]
        public void AblageBautAufUndAb()
        {
            Ablage48 f = new Ablage48(qc, 4, 74, 250, 3000);
            // An empty foundation column starts only with card 1. After cards 1 and 2, neither a
            // skipped card (4) nor card 16 follows.
            Assert.False(f.IsAscendingSuit(new Card(2), 0));
            Assert.False(f.IsAscendingSuit(new Card(40), 0));
            Assert.True(f.IsAscendingSuit(new Card(1), 0));
            f.AddCard(new Card(1), 0);
            Assert.True(f.IsAscendingSuit(new Card(2), 0));
            f.AddCard(new Card(2), 0);
            Assert.False(f.IsAscendingSuit(new Card(4), 0));
            Assert.False(f.IsAscendingSuit(new Card(16), 0));
            Card k = f.TopMostCard(0);
            Assert.Equal(2, k.CardNr);
            Assert.Equal(2, f.CardCount);
            Assert.Equal(1, k.PosR);
            // Foundation cards are stacked at the column's x from ColToX and stay face up.
            Assert.Equal(f.ColToX(0), k.PicX);
            Assert.Equal(AreaCode.Ablage, k.Area);
            Assert.Equal(FaceCode.FaceUp, k.Face);
            Assert.Equal(2, qc.InitDrag(260, 3010));
            qc.AbortDrag();
            f.Paint();

            // descending from the King of the column's suit (column 1: Pik)
            Assert.False(f.IsDescendingSuit(new Card(51), 1));
            Assert.True(f.IsDescendingSuit(new Card(52), 1));
            f.AddCard(new Card(52), 1);
            Assert.True(f.IsDescendingSuit(new Card(51), 1));
            f.Clear();
            Assert.Equal(0, f.CardCount);
            Assert.Null(f.TopMostCard(0));
        }

        [Fact]
        public void AblageSpaltenPassenZumTreffer()
        {
            Ablage48 f8 = new Ablage48(qc, 8, 74, 10, 10, 2);
            Ablage48 f4 = new Ablage48(qc, 4, 74, 10, 10, 1);
            for (int c = 0; c < 8; c++)
                Assert.Equal(c, f8.XToCol(f8.ColToX(c)));
            for (int c = 0; c < 4; c++)
                Assert.Equal(c, f4.XToCol(f4.ColToX(c)));
        }

        [Fact]
        public void KellerSperrtDieKarteDarunter()
        {
            LiFoStack s = new LiFoStack(qc, 4, 300, 3000, 200);
            Card a = new Card(3), b = new Card(4);
            s.AddCard(a);
            s.AddCard(b);
            // Only the top reserve card stays enabled. Disabled cards are skipped by InitDrag, so
            // only the top card can be grabbed.
            Assert.True(a.Disabled);
            Assert.False(b.Disabled);
            Assert.Equal(343, b.PicX);
            Assert.Equal(AreaCode.Keller, b.Area);
            Assert.Equal(1, b.PosR);
            Assert.Same(b, s.TopMostCard());
            s.Paint();
            Assert.Same(b, s.RemoveCard());
            // RemoveCard enables the card that becomes the top again.
            Assert.False(a.Disabled);
            Assert.Same(a, s.TopMostCard());
            s.Clear();
            Assert.Null(s.TopMostCard());

            LiFoStack t = new LiFoStack(qc, 300, 3000);
            t.AddCard(a);
            t.AddCard(b);
            // Built with only a position, the reserve puts each card at the same x of 300.
            Assert.Equal(300, b.PicX);
        }
    }
}
