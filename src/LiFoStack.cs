/*
 * Implements a stack of up to 104 cards laid in one row, each XOffset pixels right of the card
 * below. AddCard disables the card it covers and enables the new top, and RemoveCard enables the
 * card that becomes the top again. Paint draws all cards left to right, or the empty symbol when
 * the stack holds none.
 */
using System;
using System.Drawing;

namespace AltaNor
{
    public class LiFoStack
    {
        private QCard32Pool qc;
        private int actCard;
        private Card[] Cards = new Card[104];

        private int XBasis;
        private int YBasis;
        private int XBreite;
        /// <summary>
        /// Zero from the three-argument constructor, so all cards stack at XBasis.
        /// </summary>
        private int XOffset;

        public LiFoStack(QCard32Pool QCard, int Left, int Top)
        {
            qc = QCard;
            actCard = -1;
            XOffset = 0;
            XBasis = Left;
            YBasis = Top;
            XBreite = qc.CardWidth;
        }
        public LiFoStack(QCard32Pool QCard, int MaxCards, int Left, int Top, int Width)
        {
            qc = QCard;
            actCard = -1;
            XBasis = Left;
            YBasis = Top;
            XBreite = Width;
            // Spreads MaxCards across Width; width 191, 5 cards and a card 71 wide give (191-71)/4
            // = 30. MaxCards of 1 divides by zero.
            XOffset = (XBreite - qc.CardWidth) / (MaxCards - 1);
        }

        #region Public-Sub
        public void Clear()
        {
            actCard = -1;
            Paint();
        }
        #endregion

        #region Public-Property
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
        public Card TopMostCard()
        {
            if (actCard < 0)
                return null;
            else
                return Cards[actCard];
        }
        public Card RemoveCard()
        {
            if (actCard < 0)
                return null;
            else {
                // Pops first, so the next line enables the card now on top and the return reads
                // one slot above.
                qc.RemoveCard(Cards[actCard--].CardNr);
                if (actCard >= 0)
                    Cards[actCard].Disabled = false;
                return Cards[actCard + 1];
            }
        }
        public void AddCard(Card SrcCard)
        {
            Cards[++actCard] = SrcCard;
            SrcCard.PicX = actCard * XOffset + XBasis;
            SrcCard.PicY = YBasis;
            SrcCard.Area = AreaCode.Keller;
            SrcCard.PosC = 0;
            SrcCard.PosR = actCard;
            // The covered card is disabled so just the top stays active.
            if (actCard > 0)
                Cards[actCard - 1].Disabled = true;
            qc.DealCard(SrcCard.CardNr, SrcCard.PicX, YBasis);
            // Set after DealCard, so the new top ends up enabled.
            SrcCard.Disabled = false;
        }
        #endregion

        #region Public-Methods
        public void Paint()
        {
            if (actCard < 0)
                qc.DrawSymbol(3, XBasis, YBasis);
            else
                for (int i = 0; i <= actCard; i++)
                    qc.DrawCard(Cards[i].CardNr, Cards[i].PicX, Cards[i].PicY);
        }
        #endregion
    }
}
