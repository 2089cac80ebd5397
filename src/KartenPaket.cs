/*
 * Holds the draw pile of one or two 52-card packs as an array stack topped at actCard. NewDeck
 * builds it: a seeded shuffle of card numbers, a reset of the library's defaults, then every card
 * dealt face down at the pile's position. RemoveCard pops the top card, setting its face and
 * taking it out of the library's drawing, and AddCard pushes a card back face down. Paint shows a
 * back or the empty symbol.
 */
using System;

namespace AltaNor
{
    public enum AreaCode
    {
        none, Ablage, Auslage, Keller, Talon
    };

    public class KartenPaket
    {
        /// <summary>
        /// Symbol number given to DrawSymbol where the pile is empty.
        /// </summary>
        private const int EmptySymbol = 2;

        private QCard32Pool qc;
        private int FID;
        private int actCard;
        private int anzCards;
        private Card[] Cards;
        private int XBasis;
        private int YBasis;

        public KartenPaket(QCard32Pool QCard, int NrPacks, int Left, int Top)
        {
            FID = 0;
            qc = QCard;
            actCard = -1;
            // Any pack count other than 1 gives two packs, 104 cards.
            anzCards = (NrPacks == 1) ? 52 : 104;
            Cards = new Card[anzCards];
            XBasis = Left;
            YBasis = Top;
        }

        #region Public Property
        public int Left
        {
            get { return XBasis; }
        }
        public int Top
        {
            get { return YBasis; }
        }
        public System.Drawing.Rectangle Range
        {
            get { return new System.Drawing.Rectangle(XBasis, YBasis, qc.CardWidth, qc.CardHeight); }
        }
        public int ID
        {
            get { return FID; }
        }
        public int CardCount
        {
            get { return actCard + 1; }
        }
        public Card TopMostCard()       // wird nicht aus Stapel entfernt
        {
            if (actCard < 0)
                return null;
            else
                return Cards[actCard];
        }
        public Card RemoveCard(FaceCode Face)   // Karte wird entfernt
        {
            // Card.Face = Face : Aufrufer ist für Richtigkeit verantwortlich
            if (actCard < 0)
                return null;
            else {
                Cards[actCard].Face = Face;
                qc.RemoveCard(Cards[actCard].CardNr);
                // Post-decrement returns the removed card while lowering the top index.
                return Cards[actCard--];
            }
        }
        public Card RemoveCard()        // Karte wird entfernt
        {
            // Liegend : Aufrufer ist für Richtigkeit verantwortlich
            return RemoveCard(FaceCode.FaceUp);
        }
        public void AddCard(Card SrcCard)
        {
            // The array size anzCards is the ceiling for pushes.
            Cards[++actCard] = SrcCard;
            SrcCard.PicX = XBasis;
            SrcCard.PicY = YBasis;
            SrcCard.Area = AreaCode.Talon;
            SrcCard.PosC = 0;
            SrcCard.PosR = actCard;
            SrcCard.Face = FaceCode.FaceDown;
            qc.DealCard(SrcCard.CardNr, XBasis, YBasis);
        }
        public void NewDeck(int ID)
        {
            int[] al = new int[anzCards];
            // The seed is the deck ID, so the same ID yields the same order on the same runtime.
            Random rnd = new Random(ID);

            FID = ID;
            for (int i = 0; i < anzCards; i++)
                al[i] = i + 1;
            // ID 1 keeps cards in order 1, 2, 3 and on; other IDs get ten passes, each swapping
            // every position with a random one.
            if (FID != 1) {
                for (int I = 0; I < 10; I++) {
                    for (int i = 0; i < anzCards; i++) {
                        int j = rnd.Next(0, anzCards);
                        int n = al[i];
                        al[i] = al[j];
                        al[j] = n;
                    }
                }
            }
            // Back and offset are set again after the default reset, so the pool's values stay in
            // force.
            QCard32Pool.SetDefaultValuesQC();
            QCard32Pool.SetCurrentBackQC(qc.BackNr);
            QCard32Pool.SetOffSetQC(qc.Offset);

            qc.DrawSymbol(EmptySymbol, XBasis, YBasis);
            for (int i = 0; i < anzCards; i++) {
                Cards[i] = new Card(al[i]);
                Cards[i].PicX = XBasis;
                Cards[i].PicY = YBasis;
                Cards[i].Area = AreaCode.Talon;
                Cards[i].PosC = 0;
                Cards[i].PosR = i;
                Cards[i].Face = FaceCode.FaceDown;
                qc.DealCard(Cards[i].CardNr, XBasis, YBasis);
            }
            // Every card is now on the pile, so the top index is the last slot.
            actCard = anzCards - 1;
        }
        #endregion

        #region Public-Sub
        public void Paint()
        {
            if (actCard < 0)
                qc.DrawSymbol(EmptySymbol, XBasis, YBasis);
            else
                qc.DrawBack(qc.BackNr, XBasis, YBasis);
        }
        #endregion
    }
}
