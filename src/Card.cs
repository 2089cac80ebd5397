/*
 * Extends the library card view with a screen position kept in managed fields, apart from the
 * library's own X and Y, and maps area, column and row onto the library's user slots 2 to 4.
 */
namespace AltaNor
{
    public class Card: BaseCard
    {
        private int Nr;
        /// <summary>
        /// Plain fields: the containers set them on placement and their Paint methods draw from
        /// them.
        /// </summary>
        private int FX;
        private int FY;
        public Card(int CardNr, int Left, int Top) :
            base(CardNr)
        {
            Nr = CardNr;
            FX = Left;
            FY = Top;
        }
        public Card(int CardNr): 
            this(CardNr, -72, -97){}

        #region Public-Property
        public int CardNr
        {
            get { return Nr; }
        }
        public int PicX
        {
            get { return FX; }
            set { FX = value; }
        }
        public int PicY
        {
            get { return FY; }
            set { FY = value; }
        }
        /// <summary>
        /// Same slots as PoolCard.User2 to User4, so a write through either is seen by both.
        /// </summary>
        public AreaCode Area
        {
            get { return (AreaCode)QCard32Pool.GetUser2QC(Nr); }
            set { QCard32Pool.SetUser2QC(Nr, (int)value); }
        }
        public int PosC
        {
            get { return QCard32Pool.GetUser3QC(Nr); }
            set { QCard32Pool.SetUser3QC(Nr, value); }
        }
        public int PosR
        {
            get { return QCard32Pool.GetUser4QC(Nr); }
            set { QCard32Pool.SetUser4QC(Nr, value); }
        }
        #endregion
    }
}
