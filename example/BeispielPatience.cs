/*
 * A small patience game runs in a Windows Forms window, with a draw pile, a reserve, seven tableau
 * columns and four foundation columns on the pool qc from the base class. SpielStarten deals the
 * cards. Mouse down, move and up go to StartZiehen, WeiterZiehen and EndeZiehen in that order, and
 * these share Block and DragMode between calls. A double click goes to KarteAblegen. Each move
 * ends with FCanvas.Invalidate, so the Paint handler calls Refresh and redraws all four areas.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AltaNor;

namespace Example
{
    /// <summary>
    /// A short patience that shows the library in use: talon, reserve, tableau and foundation.
    /// </summary>
    public class BeispielPatience : FenvirenPatience
    {
        public KartenPaket Talon;
        public LiFoStack Keller;
        public AuslageV Auslage;
        public Ablage48 Ablage;
        /// <summary>
        /// Filled by StartZiehen and read by EndeZiehen; element 0 is the grabbed card, and any
        /// further elements are the cards below it in the same column.
        /// </summary>
        private Card[] Block;

        public BeispielPatience(Form Canvas) : base(Canvas)
        {
            Talon = new KartenPaket(qc, 1, 10, 10);
            Keller = new LiFoStack(qc, 94, 10);
            Auslage = new AuslageV(qc, 7, qc.CardWidthS, 10, 120, 440);
            Ablage = new Ablage48(qc, 4, qc.CardWidthS, 250, 10);
        }

        public override void SpielStarten(int SpielNr)
        {
            Talon.NewDeck(SpielNr);
            Keller.Clear();
            Ablage.Clear();
            Auslage.Clear();
            // Column c gets c + 1 cards, and only the last one (r == c) is face up. That is 1 + 2
            // + … + 7 = 28 cards, so 24 stay in the talon, which SpielTests asserts.
            for (int c = 0; c < 7; c++)
                for (int r = 0; r <= c; r++)
                    Auslage.AddCard(Talon.RemoveCard(FaceCode.FaceDown), c, (r == c) ? FaceCode.FaceUp : FaceCode.FaceDown);
        }

        public override void Refresh()
        {
            Talon.Paint();
            Keller.Paint();
            Auslage.Paint();
            Ablage.Paint();
        }

        public override void StartZiehen(int X, int Y)
        {
            // A click on the talon turns its top card face up onto the reserve. An empty talon
            // only repaints, because nothing refills it.
            if (Talon.Range.Contains(X, Y)) {
                if (Talon.CardCount > 0)
                    Keller.AddCard(Talon.RemoveCard(FaceCode.FaceUp));
                FCanvas.Invalidate();
                return;
            }
            // InitDrag returns the number of the card under the point, or 0 when there is none, as
            // KartenTests shows.
            int nr = qc.InitDrag(X, Y);
            if (nr == 0)
                return;
            Card k = new Card(nr);
            if (k.Area == AreaCode.Keller)
                Block = new Card[] { Keller.TopMostCard() };
            else if (k.Area == AreaCode.Auslage && k.Face == FaceCode.FaceUp) {
                // The block runs from the grabbed row to the end of the column. For example, a
                // column of 5 cards grabbed at row 2 gives 3 cards, at rows 2, 3 and 4.
                Block = new Card[Auslage.CardCount(k.PosC) - k.PosR];
                for (int r = 0; r < Block.Length; r++)
                    Block[r] = Auslage.ActualCard(k.PosC, k.PosR + r);
            } else {
                // Face-down tableau cards and foundation cards cannot be dragged, so the drag
                // InitDrag started is cancelled.
                qc.AbortDrag();
                return;
            }
            // A single card keeps the drag InitDrag started. A block replaces it with a BlockDrag
            // of all its card numbers from the same point.
            DragMode = (Block.Length == 1) ? DragCode.One : DragCode.Block;
            if (DragMode == DragCode.Block) {
                qc.AbortDrag();
                qc.BlockDrag(Array.ConvertAll(Block, b => b.CardNr), Block.Length, X, Y);
            }
        }

        public override void WeiterZiehen(int X, int Y)
        {
            // Moves with no drag under way, such as after a talon click or a refused grab, are
            // ignored.
            if (DragMode != DragCode.none)
                qc.DoDrag(X, Y);
        }

        public override void EndeZiehen(int X, int Y)
        {
            if (DragMode == DragCode.none)
                return;
            int[] Nrs = Array.ConvertAll(Block, b => b.CardNr);
            Card k = Block[0];
            // The source column is saved first, because adding the card to the target column
            // rewrites its PosC.
            int SrcCol = k.PosC;
            int DestCol = Auslage.XToCol(X);
            // A drop is refused outside the tableau, when the card does not continue the target
            // column, or when a block has too little room by IsEnoughSpace.
            if (!Auslage.Range.Contains(X, Y) || !Auslage.IsDescendingChanging(k, DestCol)
                || (DragMode == DragCode.Block && !Auslage.IsEnoughSpace(Block.Length, DestCol))) {
                // The dragged cards go back to the drawing position recorded in PicX and PicY.
                if (DragMode == DragCode.One)
                    qc.ReturnDrag(k.CardNr, k.PicX, k.PicY);
                else
                    qc.ReturnBlockDrag(Nrs, Nrs.Length, k.PicX, k.PicY);
            } else if (DragMode == DragCode.One) {
                qc.EndDrag(X, Y);
                if (k.Area == AreaCode.Keller)
                    Keller.RemoveCard();
                else
                    Auslage.RemoveCard(SrcCol);
                Auslage.AddCard(k, DestCol);
                Aufdecken(SrcCol);
            } else {
                qc.EndBlockDrag(Nrs, Nrs.Length, X, Y);
                // RemoveRange takes the block from row k.PosR to the end of the source column, in
                // order, and AddRange appends it to the target.
                Auslage.AddRange(Auslage.RemoveRange(k.PosR, SrcCol), DestCol);
                Aufdecken(SrcCol);
            }
            // Resetting here makes later moves and mouse-ups do nothing until the next grab.
            DragMode = DragCode.none;
            FCanvas.Invalidate();
        }

        public override void KarteAblegen()
        {
            // DoubleClick carries no coordinates, so the pointer position is read and converted to
            // window coordinates.
            Point p = FCanvas.PointToClient(Control.MousePosition);
            int Col = Auslage.XToCol(p.X);
            // The card taken is the top card of the column under the pointer, which need not be
            // the card that was clicked.
            Card k = Auslage.Range.Contains(p) ? Auslage.TopMostCard(Col) : null;
            // The foundation columns are tried from 0 to 3, and the first one that accepts the
            // card gets it.
            for (int a = 0; k != null && a < 4; a++)
                if (Ablage.IsAscendingSuit(k, a)) {
                    Ablage.AddCard(Auslage.RemoveCard(Col), a);
                    Aufdecken(Col);
                    break;
                }
            FCanvas.Invalidate();
        }

        // The new top card of a tableau column is turned face up.
        private void Aufdecken(int Col)
        {
            // An emptied column has no top card to turn.
            if (Auslage.TopMostCard(Col) != null)
                Auslage.TopMostCard(Col).Face = FaceCode.FaceUp;
        }
    }

    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Main builds a 560 × 580 window and routes its paint and mouse events to the game.
            Form Canvas = new Form { Text = "AltaNor", ClientSize = new Size(560, 580) };
            BeispielPatience Spiel = new BeispielPatience(Canvas);
            Canvas.Paint += (s, e) => Spiel.Refresh();
            Canvas.MouseDown += (s, e) => Spiel.StartZiehen(e.X, e.Y);
            Canvas.MouseMove += (s, e) => Spiel.WeiterZiehen(e.X, e.Y);
            Canvas.MouseUp += (s, e) => Spiel.EndeZiehen(e.X, e.Y);
            Canvas.DoubleClick += (s, e) => Spiel.KarteAblegen();
            // The game number comes from the first argument, or is 2. int.Parse throws on a
            // non-numeric argument. Dealing before Application.Run means the first paint already
            // shows the layout.
            Spiel.SpielStarten(args.Length > 0 ? int.Parse(args[0]) : 2);
            Application.Run(Canvas);
        }
    }
}
