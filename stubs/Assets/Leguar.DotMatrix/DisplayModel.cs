// Stand-in for the Leguar DotMatrix asset: the display model, the dots of the display (0 = off,
// other values = a colour index), printable as rows of '#' and '.'.
using System.Text;

namespace Leguar.DotMatrix
{
    public class DisplayModel
    {
        readonly int width;
        readonly int height;
        // dots[row, column], row 0 at the top.
        readonly int[,] dots;

        public DisplayModel(int width, int height)
        {
            this.width = width;
            this.height = height;
            dots = new int[height, width];
        }

        public int Width
        {
            get { return width; }
        }

        public int Height
        {
            get { return height; }
        }

        // Dots outside the display are dropped.
        public void SetDot(int x, int y, int value)
        {
            if (x >= 0 && x < width && y >= 0 && y < height)
            {
                dots[y, x] = value;
            }
        }

        public void Clear(int value)
        {
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    dots[y, x] = value;
                }
            }
        }

        // One text row per display row: '#' for a lit dot, '.' for an unlit one.
        public string ToText()
        {
            StringBuilder sb = new StringBuilder();
            for (int y = 0; y < height; y++)
            {
                if (y > 0)
                {
                    sb.Append('\n');
                }
                for (int x = 0; x < width; x++)
                {
                    sb.Append(dots[y, x] != 0 ? '#' : '.');
                }
            }
            return sb.ToString();
        }

        public override string ToString()
        {
            return ToText();
        }
    }
}
