/*
 * Wraps the native qcard32.dll through WinAPI calls: the drawing, dealing and drag imports are
 * private and reached through instance methods that add the stored window handle where one is
 * needed, while per-card getters and setters are internal statics used by the card and pile
 * classes. The constructor loads the deck on a handle and can succeed once, since a static flag
 * blocks later instances. It fixes card size at 71 by 96 pixels and pushes the chosen back and
 * fan-out offset into the library, and the BackNr and Offset setters push changes at once.
 */
using System.Runtime.InteropServices;

namespace AltaNor
{
    /// <summary>
    /// One object holds the window handle and display settings; everything card-specific lives in
    /// the library and is reached by card number.
    /// </summary>
    public class QCard32Pool
    {
        // DLL-Funktionen
        [DllImport("qcard32.dll", EntryPoint = "InitializeDeck"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern int InitializeDeckQC(System.IntPtr hwnd);
        /// <summary>
        /// Resets library settings; KartenPaket.NewDeck calls it before each deal and then sets
        /// back and offset again, so the values held here stay in force.
        /// </summary>
        [DllImport("qcard32.dll", EntryPoint = "SetDefaultValues"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern void SetDefaultValuesQC();
        /// <summary>
        /// Chooses the card back the library uses; the constructor, the BackNr setter and NewDeck
        /// call it.
        /// </summary>
        [DllImport("qcard32.dll", EntryPoint = "SetCurrentBack"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern void SetCurrentBackQC(int nIndex);
        /// <summary>
        /// Draws a symbol by number at a window point; the containers pass 2 or 3 where a place is
        /// empty.
        /// </summary>
        [DllImport("qcard32.dll", EntryPoint = "DrawSymbol"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern void DrawSymbolQC(System.IntPtr hwnd, int nValue, int x, int y);
        /// <summary>
        /// Used by the containers' Paint methods to redraw cards at their stored positions.
        /// </summary>
        [DllImport("qcard32.dll", EntryPoint = "DrawCard"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern void DrawCardQC(System.IntPtr hwnd, int nCard, int x, int y);
        /// <summary>
        /// Draws a card back by number; KartenPaket.Paint passes BackNr.
        /// </summary>
        [DllImport("qcard32.dll", EntryPoint = "DrawBack"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern void DrawBackQC(System.IntPtr hwnd, int nValue, int x, int y);
        /// <summary>
        /// Places a card in the library at a point; each container's AddCard and NewDeck go through
        /// it.
        /// </summary>
        [DllImport("qcard32.dll", EntryPoint = "DealCard"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern void DealCardQC(System.IntPtr hwnd, int nCard, int x, int y);
        /// <summary>
        /// Takes a card out of the library; the containers call it as they pop the card from their
        /// own arrays.
        /// </summary>
        [DllImport("qcard32.dll", EntryPoint = "RemoveCard"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern void RemoveCardQC(System.IntPtr hwnd, int nCard);
        /// <summary>
        /// Per-card getters take a card number and return ints, which BaseCard casts to ColorCode,
        /// SuitCode, ValueCode and FaceCode or tests against 0.
        /// </summary>
        [DllImport("qcard32.dll", EntryPoint = "GetCardColor"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern int GetCardColorQC(int nCard);
        [DllImport("qcard32.dll", EntryPoint = "GetCardSuit"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern int GetCardSuitQC(int nCard);
        [DllImport("qcard32.dll", EntryPoint = "GetCardValue"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern int GetCardValueQC(int nCard);
        [DllImport("qcard32.dll", EntryPoint = "GetCardStatus"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern int GetCardStatusQC(int nCard);
        [DllImport("qcard32.dll", EntryPoint = "GetCardBlocked"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern int GetCardBlockedQC(int nCard);
        [DllImport("qcard32.dll", EntryPoint = "IsCardDisabled"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern int IsCardDisabledQC(int nCard);
        /// <summary>
        /// Position as the library holds it, kept apart from Card.PicX and PicY.
        /// </summary>
        [DllImport("qcard32.dll", EntryPoint = "GetCardX"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern int GetCardXQC(int nCard);
        [DllImport("qcard32.dll", EntryPoint = "GetCardY"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern int GetCardYQC(int nCard);
        /// <summary>
        /// User slots: PoolCard reads all four, Card keeps area, column and row in slots 2 to 4.
        /// </summary>
        [DllImport("qcard32.dll", EntryPoint = "GetUser1"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern int GetUser1QC(int nCard);
        [DllImport("qcard32.dll", EntryPoint = "GetUser2"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern int GetUser2QC(int nCard);
        [DllImport("qcard32.dll", EntryPoint = "GetUser3"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern int GetUser3QC(int nCard);
        [DllImport("qcard32.dll", EntryPoint = "GetUser4"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern int GetUser4QC(int nCard);
        /// <summary>
        /// Setters for boolean states take 1 or 0, the form the card classes pass.
        /// </summary>
        [DllImport("qcard32.dll", EntryPoint = "SetCardStatus"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern void SetCardStatusQC(int nCard, int bValue);
        [DllImport("qcard32.dll", EntryPoint = "AdjustCardBlocked"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern void AdjustCardBlockedQC(int nCard, int bValue);
        [DllImport("qcard32.dll", EntryPoint = "SetCardDisabled"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern void SetCardDisabledQC(int nCard, int bValue);
        [DllImport("qcard32.dll", EntryPoint = "SetCardX"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern void SetCardXQC(int nCard, int x);
        [DllImport("qcard32.dll", EntryPoint = "SetCardY"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern void SetCardYQC(int nCard, int y);
        [DllImport("qcard32.dll", EntryPoint = "SetUser1"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern void SetUser1QC(int nCard, int bValue);
        [DllImport("qcard32.dll", EntryPoint = "SetUser2"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern void SetUser2QC(int nCard, int nValue);
        [DllImport("qcard32.dll", EntryPoint = "SetUser3"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern void SetUser3QC(int nCard, int nValue);
        [DllImport("qcard32.dll", EntryPoint = "SetUser4"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern void SetUser4QC(int nCard, int nValue);
        /// <summary>
        /// Vertical step between fanned cards in pixels; AuslageV places rows at the same step.
        /// </summary>
        [DllImport("qcard32.dll", EntryPoint = "SetOffSet"
            , CallingConvention = CallingConvention.Winapi)]
        internal static extern void SetOffSetQC(int nValue);
        /// <summary>
        /// Drag imports are private and reached through the instance wrappers, which add the window
        /// handle where the call takes one.
        /// </summary>
        [DllImport("qcard32.dll", EntryPoint = "InitDrag"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern int InitDragQC(System.IntPtr hwnd, int x, int y);
        [DllImport("qcard32.dll", EntryPoint = "AbortDrag"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern void AbortDragQC();
        [DllImport("qcard32.dll", EntryPoint = "DoDrag"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern void DoDragQC(System.IntPtr hwnd, int x, int y);
        /// <summary>
        /// Block variants take the first element of an int array by ref, so the native side
        /// receives the array's address together with a card count.
        /// </summary>
        [DllImport("qcard32.dll", EntryPoint = "BlockDrag"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern void BlockDragQC(System.IntPtr hwnd, ref int nFirst, int nNumCards, int x, int y);
        [DllImport("qcard32.dll", EntryPoint = "EndDrag"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern int EndDragQC(System.IntPtr hwnd, int x, int y);
        [DllImport("qcard32.dll", EntryPoint = "EndBlockDrag"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern int EndBlockDragQC(System.IntPtr hwnd, ref int nFirst, int nNumCards, int x, int y);
        [DllImport("qcard32.dll", EntryPoint = "ReturnDrag"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern void ReturnDragQC(System.IntPtr hwnd, int nCard, int nOldX, int nOldY);
        [DllImport("qcard32.dll", EntryPoint = "ReturnBlockDrag"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern void ReturnBlockDragQC(System.IntPtr hwnd, ref int nFirst, int nNumCards, int x, int y);
        [DllImport("qcard32.dll", EntryPoint = "GetFreeDestination"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern int GetFreeDestination(int nSource);
        [DllImport("qcard32.dll", EntryPoint = "PointInFreeCard"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern int PointInFreeCard(int x, int y);
        [DllImport("qcard32.dll", EntryPoint = "PointInCardTop"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern int PointInCardTop(int x, int y);
        [DllImport("qcard32.dll", EntryPoint = "SetActiveCard"
            , CallingConvention = CallingConvention.Winapi)]
        private static extern void SetActiveCard(int nCard);

        /// <summary>
        /// Window handle from the constructor, passed to every drawing and drag call that takes
        /// one.
        /// </summary>
        private System.IntPtr PaintHandle;
        /// <summary>
        /// Back number kept here so BackNr can be read without asking the library.
        /// </summary>
        private int FBackNr;
        private int FCardWidth;
        /// <summary>
        /// The S sizes start 3 pixels above the card size, and their setters never let them fall
        /// below it.
        /// </summary>
        private int FCardWidthS;
        private int FCardHeight;
        private int FCardHeightS;
        private int FOffset;
        /// <summary>
        /// Static, so the flag is shared by every instance; it turns false only after a successful
        /// load.
        /// </summary>
        private static bool FirstTime = true;

        #region Constructor
        public QCard32Pool(System.IntPtr Handle, int BackNr, int Offset)
        {
            // The single-instance check comes first, so a second call throws before it could
            // initialise the library again.
            if (!FirstTime)
                throw new QCard32Exception("Nur eine Instanz von QCard32Pool zulässig");
            // A return of 0 throws before FirstTime changes, so a failed load leaves a later
            // attempt possible.
            if (InitializeDeckQC(Handle) == 0)
                throw new QCard32Exception("LadeProblem bei QCard32.DLL");
            PaintHandle = Handle;
            FirstTime = false;
            FBackNr = BackNr;
            SetCurrentBackQC(FBackNr);
            // Card size is fixed here rather than queried from the library: 71 by 96 pixels.
            FCardWidth = 71;
            FCardWidthS = FCardWidth + 3;
            FCardHeight = 96;
            FCardHeightS = FCardHeight + 3;
            FOffset = Offset;
            SetOffSetQC(FOffset);
        }
        /// <summary>
        /// Defaults: back 1 and an offset of 20 pixels.
        /// </summary>
        public QCard32Pool(System.IntPtr Handle)
            : this(Handle, 1, 20) { }
        #endregion
        #region Public-Property
        public int BackNr
        {
            get { return FBackNr; }
            // Stores the number and passes it to the library at once.
            set {
                FBackNr = value;
                SetCurrentBackQC(FBackNr);
            }
        }
        public int CardWidth
        {
            get { return FCardWidth; }
        }
        public int CardWidthS
        {
            get { return FCardWidthS; }
            // Clamped to the card width: setting 60 stores 71, setting 80 stores 80.
            set { FCardWidthS = (value <= FCardWidth) ? FCardWidth : value; }
        }
        public int CardHeight
        {
            get { return FCardHeight; }
        }
        public int CardHeigthS
        {
            get { return FCardHeightS; }
            // Same clamp on height: setting 90 stores 96.
            set { FCardHeightS = (value <= FCardHeight) ? FCardHeight : value; }
        }
        public int Offset
        {
            get { return FOffset; }
            // Stored and sent to the library straight away, as with BackNr.
            set {
                FOffset = value;
                SetOffSetQC(FOffset);
            }
        }
        #endregion

        #region Public-Methods
        /// <summary>
        /// The wrappers below add PaintHandle where the native call takes one and return the
        /// library's result unchanged.
        /// </summary>
        public void DrawSymbol(int nValue, int x, int y)
        {
            DrawSymbolQC(PaintHandle, nValue, x, y);
        }

        public void DrawCard(int nCard, int x, int y)
        {
            DrawCardQC(PaintHandle, nCard, x, y);
        }
        public void DrawBack(int nValue, int x, int y)
        {
            DrawBackQC(PaintHandle, nValue, x, y);
        }
        public void DealCard(int nCard, int x, int y)
        {
            DealCardQC(PaintHandle, nCard, x, y);
        }
        public void RemoveCard(int nCard)
        {
            RemoveCardQC(PaintHandle, nCard);
        }
        public int InitDrag(int x, int y)
        {
            return InitDragQC(PaintHandle, x, y);
        }
        public void AbortDrag()
        {
            AbortDragQC();
        }
        public void DoDrag(int x, int y)
        {
            DoDragQC(PaintHandle, x, y);
        }
        public void BlockDrag(int[] nCardList, int nNumCards, int x, int y)
        {
            // nCardList must hold at least one element, since indexing [0] on an empty array
            // throws IndexOutOfRangeException before the native call.
            BlockDragQC(PaintHandle, ref nCardList[0], nNumCards, x, y);
        }
        public int EndDrag(int x, int y)
        {
            return EndDragQC(PaintHandle, x, y);
        }
        public int EndBlockDrag(int[] nCardList, int nNumCards, int x, int y)
        {
            // Same precondition on nCardList; the library's result is returned as is.
            return EndBlockDragQC(PaintHandle, ref nCardList[0], nNumCards, x, y);
        }
        public void ReturnDrag(int nCard, int nOldX, int nOldY)
        {
            ReturnDragQC(PaintHandle, nCard, nOldX, nOldY);
        }
        public void ReturnBlockDrag(int[] nCardList, int nNumCards, int x, int y)
        {
            // Same precondition on nCardList.
            ReturnBlockDragQC(PaintHandle, ref nCardList[0], nNumCards, x, y);
        }
        #endregion

        #region Public-Index
        public PoolCard this[int index]
        {
            get {
                // Each access builds a new PoolCard; two wrappers for one index read and write the
                // same library state.
                return new PoolCard(index);
            }
            set {
            }
        }
        #endregion
    }
}
