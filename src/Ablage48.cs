/*
 * Keeps one row of foundation piles at a single y position, storing only the top card of each
 * column with a per-column row counter for its height. Columns from NrCols/2 on sit further right
 * by NrEmpty empty card slots, and ColToX and XToCol convert between column and pixel position
 * with that gap. AddCard places a card and hands it to the shared card pool. IsAscendingSuit and
 * IsDescendingSuit decide whether a card may go on a column, using a fixed suit per column when it
 * is empty.
 */
using System;
using System.Drawing;

namespace AltaNor
{
    public class Ablage48
    {
        private QCard32Pool qc;
        /// <summary>
        /// Top row index per column, -1 when empty; AddCard raises it, so a card's PosR gives its
        /// height in the pile.
        /// </summary>
        private int[] actCard;
        private int NrCols;
        private int NrEmpty;
        /// <summary>
        /// Only the current top card of each column; a new card replaces the one beneath it.
        /// </summary>
        private Card[] Cards;
        private int XBasis;
        private int YBasis;
        private int XBreite;
        private int CWidth;
        /// <summary>
        /// Suit an empty column expects: columns 0 to 3, and again 4 to 7, take Kreuz, Pik, Herz
        /// and Karo in that order.
        /// </summary>
        private SuitCode[] SuitList = new SuitCode[] {
            SuitCode.Kreuz, SuitCode.Pik, SuitCode.Herz, SuitCode.Karo,
            SuitCode.Kreuz, SuitCode.Pik, SuitCode.Herz, SuitCode.Karo };
        private int FCount;
        #region Konstruktoren
        public Ablage48(QCard32Pool QCard, int NrCols, int CardWidth, int Left, int Top, int NrEmpty)
        {
            qc = QCard;
            this.NrCols = NrCols;
            XBasis = Left;
            YBasis = Top;
            CWidth = CardWidth;
            this.NrEmpty = NrEmpty;
            // Width from the first slot's left edge to the last card's right edge. Example:
            // spacing 80, 8 columns, 2 empty slots and a card 71 wide give 800 - 9 = 791.
            XBreite = CWidth * (NrCols + NrEmpty) - (CWidth - qc.CardWidth);
            actCard = new int[NrCols];
            Cards = new Card[NrCols];
            Clear();
        }
        public Ablage48(QCard32Pool QCard, int NrCols, int CardWidth, int Left, int Top)
            : this(QCard, NrCols, CardWidth, Left, Top, 0) { }
        #endregion
        #region Private-Funktionen
        /// <summary>
        /// Example with 8 columns, 2 empty slots and spacing 80: column 3 is at XBasis+240, column
        /// 4 at XBasis+480.
        /// </summary>
        public int ColToX(int Col)
        {
            // Columns from NrCols/2 on move right by NrEmpty slots to leave the gap in the middle.
            return ((Col >= NrCols / 2) ? Col + NrEmpty : Col) * CWidth + XBasis;
        }
        #endregion
        #region Pblic-Funktionen
        /// <summary>
        /// Resets the counters and then repaints, so the constructor already draws every column as
        /// empty.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < NrCols; i++)
                actCard[i] = -1;
            FCount = 0;
            Paint();
        }
        #endregion

        #region Public-Property
        public int CardCount
        {
            get { return FCount; }
        }
        public int Left
        {
            get { return XBasis; }
        }
        public int Top
        {
            get { return YBasis; }
        }
        public Rectangle Range
        {
            get { return new Rectangle(XBasis, YBasis, XBreite, qc.CardHeight); }
        }
        public int XToCol(int X)
        {
            int x = X - XBasis;
            // Mirrors ColToX, with the same split at NrCols/2.
            if (x > (NrCols / 2) * CWidth)
                x -= NrEmpty * CWidth;
            return x / CWidth;
        }
        public Card TopMostCard(int SrcCol)
        {
            if (actCard[SrcCol] < 0)
                return null;
            else
                return Cards[SrcCol];
        }
        #endregion

        #region Public-Sub
        public void Paint()
        {
            for (int n = 0; n < NrCols; n++) {
                if (actCard[n] < 0)
                    qc.DrawSymbol(3, ColToX(n), YBasis);
                else
                    qc.DrawCard(Cards[n].CardNr, Cards[n].PicX, YBasis);
            }
        }
        #endregion

        #region Public-Functions
        /// <summary>
        /// Checks no placement rule itself; the two Is methods below are separate.
        /// </summary>
        public void AddCard(Card SrcCard, int DestCol)
        {
            Cards[DestCol] = SrcCard;
            ++actCard[DestCol];
            ++FCount;
            SrcCard.PicX = ColToX(DestCol);
            SrcCard.PicY = YBasis;
            SrcCard.Area = AreaCode.Ablage;
            SrcCard.PosC = DestCol;
            SrcCard.PosR = actCard[DestCol];
            SrcCard.Face = FaceCode.FaceUp;
            qc.DealCard(SrcCard.CardNr, SrcCard.PicX, YBasis);
        }
        public bool IsAscendingSuit(Card SrcCard, int DestCol)
        {
            int i;
            SuitCode suit;
            Card DestCard = TopMostCard(DestCol);
            // An empty column wants its fixed suit and, with i at 0, a card of value 1, the Ass.
            if (DestCard == null) {
                suit = SuitList[DestCol];
                i = 0;
            } else {
                suit = DestCard.Suit;
                i = (int)DestCard.Value;
            }
            return (suit == SrcCard.Suit) && ((i + 1) == (int)SrcCard.Value);
        }

        public bool IsDescendingSuit(Card SrcCard, int DestCol)
        {
            int i;
            SuitCode suit;
            Card DestCard = TopMostCard(DestCol);

            if (DestCard == null) {
                suit = SuitList[DestCol];
                // 14 makes an empty column accept only value 13, the Koenig, of the column's suit.
                i = 14;
            } else {
                suit = DestCard.Suit;
                i = (int)DestCard.Value;
            }
            return (suit == SrcCard.Suit) && (i - 1 == (int)SrcCard.Value);
        }
        #endregion
    }
}
