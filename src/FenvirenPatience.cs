/*
 * Abstract base for a patience game bound to a form: it creates the card pool on the form's window
 * handle and leaves starting, refreshing, the three coordinate-driven drag steps and placing to
 * subclasses.
 */
using System.Windows.Forms;

namespace AltaNor
{
    public abstract class FenvirenPatience
    {
        protected enum DragCode { none, One, Block }

        protected QCard32Pool qc;
        protected Form FCanvas;
        protected DragCode DragMode = DragCode.none;

        /// <summary>
        /// The pool admits one instance, so constructing a second object of any subclass throws
        /// QCard32Exception.
        /// </summary>
        public FenvirenPatience(Form Canvas, int BackNr, int Offset)
        {
            FCanvas = Canvas;
            qc = new QCard32Pool(FCanvas.Handle, BackNr, Offset);
        }
        public FenvirenPatience(Form Canvas)
            : this(Canvas, 1, 20) { }

        #region parametrisierbare Interface-Elemente
        public int Back
        {
            get { return qc.BackNr; }
            set { qc.BackNr = value; }
        }
        #endregion
        #region Abstract Functions
        public abstract void SpielStarten(int SpielNr);
        public abstract void Refresh();
        public abstract void StartZiehen(int X, int Y);
        public abstract void WeiterZiehen(int X, int Y);
        public abstract void EndeZiehen(int X, int Y);
        public abstract void KarteAblegen();
        #endregion
    }
}
