// Stand-in for the Leguar DotMatrix asset: a font definition. Glyphs are rows of '#' (dot on)
// and '.' (dot off); getSourceAndIndex hands TextToContent the glyph table (string[row, char])
// and the column of the character in it, or null for a character the font lacks.
using System.Collections.Generic;

namespace Leguar.DotMatrix
{
    public abstract class CharacterDef
    {
        string[,] table;
        readonly Dictionary<char, int> indexOf = new Dictionary<char, int>();
        readonly List<int> widths = new List<int>();
        int maxWidth;
        int height;

        // Each glyph: the character and its rows separated by '|', e.g. "1", ".#.|##.|.#.".
        protected void define(string[] glyphs)
        {
            int count = glyphs.Length / 2;
            height = glyphs[1].Split('|').Length;
            table = new string[height, count];
            for (int i = 0; i < count; i++)
            {
                char chr = glyphs[2 * i][0];
                string[] rows = glyphs[2 * i + 1].Split('|');
                int width = 0;
                for (int r = 0; r < height; r++)
                {
                    table[r, i] = r < rows.Length ? rows[r] : "";
                    if (table[r, i].Length > width)
                    {
                        width = table[r, i].Length;
                    }
                }
                indexOf[chr] = i;
                widths.Add(width);
                if (width > maxWidth)
                {
                    maxWidth = width;
                }
            }
        }

        public int getFontHeight()
        {
            return height;
        }

        // Width in dots; a fixed width is the widest glyph's; bold adds one column. A character
        // the font lacks is as wide as the widest glyph.
        public int getCharWidth(char chr, bool fixedWidth, bool bold)
        {
            int width;
            int index = find(chr);
            if (fixedWidth || index < 0)
            {
                width = maxWidth;
            }
            else
            {
                width = widths[index];
            }
            return bold ? width + 1 : width;
        }

        public object[] getSourceAndIndex(char chr)
        {
            int index = find(chr);
            if (index < 0)
            {
                return null;
            }
            return new object[] { table, index };
        }

        // Lower-case letters use the upper-case glyphs.
        int find(char chr)
        {
            int index;
            if (indexOf.TryGetValue(chr, out index))
            {
                return index;
            }
            if (indexOf.TryGetValue(char.ToUpperInvariant(chr), out index))
            {
                return index;
            }
            return -1;
        }
    }
}
