/* Stand-in for the native card library qcard32.dll, which can't be had here: it keeps each card's
   state, the table and the dragging; the drawing is a renderer's work and draws nothing.
   Built by gcc as libqcard32.so, which Mono loads for DllImport("qcard32.dll"). */

#define NR_CARDS 104
#define CARD_W 71
#define CARD_H 96

struct card {
    int status, blocked, disabled, x, y, user[4];
    int onTable;   /* 0 when off the table, else its place in the pile: higher lies above */
};

static struct card cards[NR_CARDS + 1];
static int topLayer;
static int back, offSet;

/* what is being dragged, and the point it was last moved to */
static int dragList[NR_CARDS];
static int dragCount;
static int dragX, dragY;

void SetDefaultValues(void)
{
    for (int n = 0; n <= NR_CARDS; n++)
        cards[n] = (struct card){ 0 };
    topLayer = 0;
    dragCount = 0;
}

int InitializeDeck(void *hwnd)
{
    SetDefaultValues();
    return 1;
}

void SetCurrentBack(int nIndex) { back = nIndex; }
void SetOffSet(int nValue) { offSet = nValue; }

void DrawSymbol(void *hwnd, int nValue, int x, int y) { }
void DrawCard(void *hwnd, int nCard, int x, int y) { }
void DrawBack(void *hwnd, int nValue, int x, int y) { }

static void layOnTop(int nCard, int x, int y)
{
    cards[nCard].x = x;
    cards[nCard].y = y;
    cards[nCard].onTable = ++topLayer;
}

void DealCard(void *hwnd, int nCard, int x, int y) { layOnTop(nCard, x, y); }
void RemoveCard(void *hwnd, int nCard) { cards[nCard].onTable = 0; }

/* 1-13 Kreuz, 14-26 Karo, 27-39 Herz, 40-52 Pik; 53..104 repeat 1..52 */
int GetCardSuit(int nCard) { return (nCard - 1) % 52 / 13 + 1; }
int GetCardValue(int nCard) { return (nCard - 1) % 13 + 1; }
int GetCardColor(int nCard)
{
    int suit = GetCardSuit(nCard);
    return (suit == 1 || suit == 4) ? 1 : 2;
}

int GetCardStatus(int nCard) { return cards[nCard].status; }
int GetCardBlocked(int nCard) { return cards[nCard].blocked; }
int IsCardDisabled(int nCard) { return cards[nCard].disabled; }
int GetCardX(int nCard) { return cards[nCard].x; }
int GetCardY(int nCard) { return cards[nCard].y; }
int GetUser1(int nCard) { return cards[nCard].user[0]; }
int GetUser2(int nCard) { return cards[nCard].user[1]; }
int GetUser3(int nCard) { return cards[nCard].user[2]; }
int GetUser4(int nCard) { return cards[nCard].user[3]; }

void SetCardStatus(int nCard, int bValue) { cards[nCard].status = bValue; }
void AdjustCardBlocked(int nCard, int bValue) { cards[nCard].blocked = bValue; }
void SetCardDisabled(int nCard, int bValue) { cards[nCard].disabled = bValue; }
void SetCardX(int nCard, int x) { cards[nCard].x = x; }
void SetCardY(int nCard, int y) { cards[nCard].y = y; }
void SetUser1(int nCard, int bValue) { cards[nCard].user[0] = bValue; }
void SetUser2(int nCard, int bValue) { cards[nCard].user[1] = bValue; }
void SetUser3(int nCard, int bValue) { cards[nCard].user[2] = bValue; }
void SetUser4(int nCard, int bValue) { cards[nCard].user[3] = bValue; }

static void startDrag(const int *nList, int nNumCards, int x, int y)
{
    dragCount = nNumCards;
    for (int i = 0; i < nNumCards; i++) {
        dragList[i] = nList[i];
        layOnTop(nList[i], cards[nList[i]].x, cards[nList[i]].y);
    }
    dragX = x;
    dragY = y;
}

int InitDrag(void *hwnd, int x, int y)
{
    int found = 0;
    for (int n = 1; n <= NR_CARDS; n++) {
        struct card *c = &cards[n];
        if (c->onTable && !c->disabled && x >= c->x && x < c->x + CARD_W && y >= c->y && y < c->y + CARD_H
            && (found == 0 || c->onTable > cards[found].onTable))
            found = n;
    }
    if (found != 0)
        startDrag(&found, 1, x, y);
    return found;
}

void BlockDrag(void *hwnd, int *nFirst, int nNumCards, int x, int y) { startDrag(nFirst, nNumCards, x, y); }

void AbortDrag(void) { dragCount = 0; }

void DoDrag(void *hwnd, int x, int y)
{
    for (int i = 0; i < dragCount; i++) {
        cards[dragList[i]].x += x - dragX;
        cards[dragList[i]].y += y - dragY;
    }
    dragX = x;
    dragY = y;
}

int EndDrag(void *hwnd, int x, int y)
{
    int first = dragCount > 0 ? dragList[0] : 0;
    DoDrag(hwnd, x, y);
    AbortDrag();
    return first;
}

int EndBlockDrag(void *hwnd, int *nFirst, int nNumCards, int x, int y) { return EndDrag(hwnd, x, y); }

void ReturnBlockDrag(void *hwnd, int *nFirst, int nNumCards, int x, int y)
{
    AbortDrag();
    for (int i = 0; i < nNumCards; i++)
        layOnTop(nFirst[i], x, y + i * offSet);
}

void ReturnDrag(void *hwnd, int nCard, int nOldX, int nOldY) { ReturnBlockDrag(hwnd, &nCard, 1, nOldX, nOldY); }
