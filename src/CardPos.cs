/*
 * A plain record of one card's number, area, drawing position, column and row, with no behaviour.
 */
namespace AltaNor
{
    public struct CardPos
    {
        public int CardNr;
        public AreaCode Area;
        public int PicX;
        public int PicY;
        public int PosC;
        public int PosR;
        public int X;
        public int Y;
    }
}
