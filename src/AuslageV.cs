/*
 * Manages tableau columns whose cards fan downward, each column a stack of up to 40 cards with its
 * top index in actCard. Cards go in through AddCard or AddRange and come out through RemoveCard or
 * RemoveRange, each also placing or removing the card in the shared card pool so the library's
 * drawing matches the arrays. TopMostCard feeds the rule checks IsDescendingChanging and
 * IsUpDownSuit, and IsEnoughSpace counts empty columns to bound how many cards one move may carry.
 */
using System;
using System.Drawing;

namespace AltaNor
{
    public partial class AuslageV
    {
        private QCard32Pool qc;
        private int[] actCard;
        private int NrCols;
        /// <summary>
        /// Column by row; the second dimension caps a column at 40 cards.
        /// </summary>
        private Card[,] Cards;
        private int XBasis;
        private int YBasis;
        private int XBreite;
        private int CWidth;
        private int XHoehe;
        #region Konstruktor
        public AuslageV(QCard32Pool QCard, int NrCols, int CardWidth, int Left, int Top, int Height)
        {
            qc = QCard;
            this.NrCols = NrCols;
            XBasis = Left;
            YBasis = Top;
            CWidth = CardWidth;
            // Example: spacing 80, 7 columns and a card 71 wide give 560 - 9 = 551, ending at the
            // last card's right edge.
            XBreite = CWidth * NrCols - (CWidth - qc.CardWidth);
            XHoehe = Height;
            actCard = new int[NrCols];
            Cards = new Card[NrCols, 40];
            Clear();
        }
        #endregion

        #region Public-Sub
        public void Clear()
        {
            for (int i = 0; i < NrCols; i++)
                actCard[i] = -1;
        }
        #endregion

        #region Public-Property
        /// <summary>
        /// A count, not an index: an empty column's -1 yields 0.
        /// </summary>
        public int CardCount(int PosC)
        {
            return actCard[PosC] + 1;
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
            get { return new Rectangle(XBasis, YBasis, XBreite, XHoehe); }
        }
        public int XToCol(int X)
        {
            // Integer division truncates toward zero, so points up to one spacing left of XBasis
            // also map to column 0.
            return (X - XBasis) / CWidth;
        }
        public Card TopMostCard(int SrcCol)
        {
            if (actCard[SrcCol] < 0)
                return null;
            else
                return Cards[SrcCol, actCard[SrcCol]];
        }
        public Card ActualCard(int PosC, int PosR)
        {
            // Null when the row lies above the top card.
            if (actCard[PosC] < PosR)
                return null;
            else
                return Cards[PosC, PosR];
        }
        public void AddCard(Card SrcCard, int DestCol)
        {
            AddCard(SrcCard, DestCol, FaceCode.FaceUp);
        }
        public void AddCard(Card SrcCard, int DestCol, FaceCode Face)
        {
            // Pre-increment: the new card takes the next row, which also sets its fan-out y below.
            Cards[DestCol, ++actCard[DestCol]] = SrcCard;
            SrcCard.PicX = XBasis + DestCol * CWidth;
            // Each row sits qc.Offset pixels below the one before; row 3 with offset 20 is 60
            // below YBasis.
            SrcCard.PicY = YBasis + actCard[DestCol] * qc.Offset;
            SrcCard.Area = AreaCode.Auslage;
            SrcCard.PosC = DestCol;
            SrcCard.PosR = actCard[DestCol];
            SrcCard.Face = Face;
            qc.DealCard(SrcCard.CardNr, SrcCard.PicX, SrcCard.PicY);
        }
        /// <summary>
        /// Returns null when the column is empty; otherwise takes the top card off the native
        /// table and pops it.
        /// </summary>
        public Card RemoveCard(int SrcCol)
        {
            if (actCard[SrcCol] < 0)
                return null;
            else {
                qc.RemoveCard(Cards[SrcCol, actCard[SrcCol]].CardNr);
                // Post-decrement returns the old top card while lowering the index.
                return Cards[SrcCol, actCard[SrcCol]--];
            }
        }
        /// <summary>
        /// Adds in array order, so CardList[0] ends lowest; this matches the order RemoveRange
        /// returns.
        /// </summary>
        public void AddRange(Card[] CardList, int DestCol)
        {
            for (int Nr = 0; Nr < CardList.Length; Nr++)
                AddCard(CardList[Nr], DestCol);
        }
        public Card[] RemoveRange(int SrcPos, int SrcCol)
        {
            // Example: 5 cards and SrcPos 2 give 3; rows 4, 3 and 2 are popped into slots 2, 1 and
            // 0, so the list keeps bottom-to-top order.
            int a = CardCount(SrcCol) - SrcPos;
            Card[] CardList = new Card[a];
            for (int Nr = a - 1; Nr >= 0; Nr--)
                CardList[Nr] = RemoveCard(SrcCol);
            return CardList;
        }
        #endregion

        #region Public-Functions
        /// <summary>
        /// Draws bottom to top per column, so upper cards are painted over lower ones.
        /// </summary>
        public void Paint()
        {
            for (int c = 0; c < NrCols; c++)
                for (int r = 0; r <= actCard[c]; r++)
                    qc.DrawCard(Cards[c, r].CardNr, Cards[c, r].PicX, Cards[c, r].PicY);
        }
        
        public bool IsDescendingChanging(Card SrcCard, int DestCol)
        {
            return IsDescendingChanging(SrcCard, DestCol, ValueCode.Alle);
        }
        /// <summary>
        /// Start of Alle lets an empty column take any card; another value admits only that value.
        /// </summary>
        public bool IsDescendingChanging(Card SrcCard, int DestCol, ValueCode Start)
        {
            Card DestCard = TopMostCard(DestCol);
            if (DestCard == null) {
                if (Start == ValueCode.Alle)
                    return true;
                else
                    return (SrcCard.Value == Start);
            } else {
                // An Ass takes nothing; otherwise the card must differ in colour and be one lower,
                // e.g. on a Dame (12) only a Bube (11) of the other colour.
                if (DestCard.Value == ValueCode.Ass)
                    return false;
                else
                    return (DestCard.Color != SrcCard.Color) && ((int)DestCard.Value == ((int)SrcCard.Value + 1));
            }
        }

        public bool IsUpDownSuit(Card SrcCard, int DestCol)
        {
            Card DestCard = TopMostCard(DestCol);
            if (DestCard == null)
                return true;
            else {
                // A difference of 12 links Ass (1) and Koenig (13), so runs wrap in either
                // direction; the suit must also match.
                int iDif = System.Math.Abs(DestCard.Value - SrcCard.Value);
                return (DestCard.Suit == SrcCard.Suit) && ((iDif == 1) || (iDif == 12));
            }
        }
        #endregion
        /// <summary>
        /// Each further empty column adds its running count to ges, giving 1+2+...+k for k empty
        /// columns. It then adds one when the target column is occupied. An empty target is no help,
        /// so there the last running count is taken back before the one is added. Example: 2 empty
        /// columns give 1+2+1 = 4 on an occupied target, and 1+1 = 2 when one of them is the target.
        /// </summary>
        public bool IsEnoughSpace(int anzCard, int PosC)
        {
            int cntCol = 0;
            int ges = 0;
            for (int i = 0; i < NrCols; i++) {
                if (actCard[i] < 0) {
                    ++cntCol;
                    ges += cntCol;
                }
            }
            // Example: 3 empty columns give 1+2+3 = 6; an occupied target makes 7, an empty one
            // 6-2 = 4.
            if (actCard[PosC] >= 0)
                ++ges;
            else
                ges -= cntCol - 1;
            return (ges >= anzCard);
        }
    
    }
}
