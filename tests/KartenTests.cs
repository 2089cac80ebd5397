/*
 * Checks that the card views and the pool share one state per card, and that the pool's deal,
 * hit-test, drag, drop and return calls work. Every test gets the process's single pool, reset
 * through TestSpiel.Neu. The tests work near 1000 to 2000 pixels, with no pile built there.
 */
using AltaNor;
using Xunit;

namespace AltaNor.Tests
{
    public class KartenTests
    {
        private readonly QCard32Pool qc = TestSpiel.Neu();

        [Fact]
        public void KarteLiestUndSchreibtDenNativenZustand()
        {
            PoolCard p = qc[92];
            Assert.Equal(SuitCode.Pik, p.Suit);
            Assert.Equal(ValueCode.Ass, p.Value);
            Assert.Equal(ColorCode.Schwarz, p.Color);
            Assert.Equal(ColorCode.Rot, new BaseCard(38).Color);
            p.Face = FaceCode.FaceUp;
            p.Blocked = true;
            p.Disabled = true;
            p.X = 5;
            p.Y = 6;
            p.User1 = true;
            // Card reads the same native state that PoolCard wrote, and the asserts below show
            // that Area, PosC and PosR are kept in User2, User3 and User4.
            Card k = new Card(92);
            k.Area = AreaCode.Keller;
            k.PosC = 3;
            k.PosR = 4;
            Assert.Equal(FaceCode.FaceUp, k.Face);
            Assert.True(k.Blocked && k.Disabled && qc[92].User1);
            Assert.Equal(5, k.X);
            Assert.Equal(6, k.Y);
            Assert.Equal((int)AreaCode.Keller, qc[92].User2);
            Assert.Equal(3, qc[92].User3);
            Assert.Equal(4, qc[92].User4);
        }

        [Fact]
        public void DealCardLegtAufDenTischUndRemoveCardNimmtAb()
        {
            qc.DrawCard(5, 2000, 2000);
            qc.DrawSymbol(3, 2000, 2000);
            qc.DrawBack(1, 2000, 2000);
            qc.DealCard(5, 2000, 2000);
            Assert.Equal(2000, qc[5].X);
            Assert.Equal(5, qc.InitDrag(2010, 2010));
            qc.AbortDrag();
            // After RemoveCard, the same point finds no card, so removal takes the card out of
            // hit-testing.
            qc.RemoveCard(5);
            Assert.Equal(0, qc.InitDrag(2010, 2010));
        }

        [Fact]
        public void KartenWerdenGezogenAbgelegtUndZurueckgegeben()
        {
            qc.DealCard(1, 1000, 1000);
            qc.DealCard(2, 1010, 1010);
            // Card 2, dealt later, lies on card 1, so the shared point picks card 2.
            Assert.Equal(2, qc.InitDrag(1020, 1020));
            qc.DoDrag(1030, 1050);
            // The grab point is 10 pixels from the card's corner, and EndDrag keeps that gap:
            // (1040, 1050) minus (10, 10) gives (1030, 1040).
            Assert.Equal(2, qc.EndDrag(1040, 1050));
            Assert.Equal(1030, qc[2].X);
            Assert.Equal(1040, qc[2].Y);

            Assert.Equal(2, qc.InitDrag(1040, 1050));
            qc.DoDrag(1100, 1100);
            qc.ReturnDrag(2, 1010, 1010);
            Assert.Equal(1010, qc[2].X);

            qc.InitDrag(1020, 1020);
            qc.AbortDrag();
            // After AbortDrag, DoDrag no longer moves the card.
            qc.DoDrag(1100, 1100);
            Assert.Equal(1010, qc[2].X);

            // A disabled card is not picked: the one beneath is.
            qc[2].Disabled = true;
            Assert.Equal(1, qc.InitDrag(1020, 1020));
            qc.AbortDrag();

            int[] Block = { 1, 2 };
            qc.BlockDrag(Block, 2, 1000, 1000);
            qc.DoDrag(1050, 1000);
            // Grabbed at 1000 and moved to 1050, the block shifts by 50, so card 2 goes from 1010
            // to 1060.
            Assert.Equal(1060, qc[2].X);
            // EndBlockDrag returns the first card of the block and places it at the drop point.
            Assert.Equal(1, qc.EndBlockDrag(Block, 2, 1050, 1000));
            Assert.Equal(1050, qc[1].X);
            qc.BlockDrag(Block, 2, 1050, 1000);
            qc.ReturnBlockDrag(Block, 2, 10, 20);
            Assert.Equal(10, qc[2].X);
            // ReturnBlockDrag sets the first card at the given point and each following card
            // qc.Offset lower.
            Assert.Equal(20 + qc.Offset, qc[2].Y);
        }
    }
}
