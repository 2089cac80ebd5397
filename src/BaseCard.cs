/*
 * Gives a managed view of one card number in the native card library: every property reads or
 * writes that library's per-card state at once, and the object holds nothing but the number.
 * Boolean states cross the boundary as 1 or 0.
 */
namespace AltaNor
{
    public class BaseCard
    {
        private int Nr;
        public BaseCard(int CardNr)
        {
            Nr = CardNr;
        }
        #region PublicProperty
        public int X
        {
            get { return QCard32Pool.GetCardXQC(Nr); }
            set { QCard32Pool.SetCardXQC(Nr, value); }
        }
        public int Y
        {
            get { return QCard32Pool.GetCardYQC(Nr); }
            set { QCard32Pool.SetCardYQC(Nr, value); }
        }
        /// <summary>
        /// Any nonzero value reads as true; writes send 1 or 0.
        /// </summary>
        public bool Blocked
        {
            get { return QCard32Pool.GetCardBlockedQC(Nr) != 0; }
            set { QCard32Pool.AdjustCardBlockedQC(Nr, value?1:0); }
        }
        public ColorCode Color
        {
            get { return (ColorCode)QCard32Pool.GetCardColorQC(Nr); }
        }
        public bool Disabled
        {
            get { return QCard32Pool.IsCardDisabledQC(Nr) != 0; }
            set { QCard32Pool.SetCardDisabledQC(Nr, value?1:0); }
        }
        public FaceCode Face
        {
            get { return (FaceCode)QCard32Pool.GetCardStatusQC(Nr); }
            // Only FaceUp writes 1; any other value writes 0.
            set { QCard32Pool.SetCardStatusQC(Nr, (value == FaceCode.FaceUp)?1:0); }
        }
        public SuitCode Suit
        {
            get { return (SuitCode)QCard32Pool.GetCardSuitQC(Nr); }
        }
        public ValueCode Value
        {
            get { return (ValueCode)QCard32Pool.GetCardValueQC(Nr); }
        }
        #endregion
    }
}
