/*
 * Exposes a card number's four library user slots as raw values, User1 as a boolean; slots 2 to 4
 * are the ones Card uses for area, column and row.
 */
namespace AltaNor
{
    public class PoolCard: BaseCard
    {
        private int Nr;
        public PoolCard(int CardNr) :
            base(CardNr)
        {
            Nr = CardNr;
        }

        #region Publick-Property
        /// <summary>
        /// Any nonzero value reads as true.
        /// </summary>
        public bool User1
        {
            get { return QCard32Pool.GetUser1QC(Nr)!= 0; }
            set { QCard32Pool.SetUser1QC(Nr, (value)?1:0); }
        }
        public int User2
        {
            get { return QCard32Pool.GetUser2QC(Nr); }
            set { QCard32Pool.SetUser2QC(Nr, value); }
        }
        public int User3
        {
            get { return QCard32Pool.GetUser3QC(Nr); }
            set { QCard32Pool.SetUser3QC(Nr, value); }
        }
        public int User4
        {
            get { return QCard32Pool.GetUser4QC(Nr); }
            set { QCard32Pool.SetUser4QC(Nr, value); }
        }
        #endregion
    }
}
