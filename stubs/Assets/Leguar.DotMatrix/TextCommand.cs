// Stand-in for the Leguar DotMatrix asset: a text command turns its text into dots (through
// src's TextToContent) and sets them on the display, placed by HorPosition/VerPosition.
namespace Leguar.DotMatrix
{
    public class TextCommand : Command
    {
        public enum Fonts { Small, Normal, Large }
        public enum TextAlignments { Left, Center, Right }
        public enum HorPositions { Left, Center, Right }
        public enum VerPositions { Top, Middle, Bottom }

        public string Text;
        public Fonts Font = Fonts.Normal;
        public HorPositions HorPosition = HorPositions.Center;
        public VerPositions VerPosition = VerPositions.Middle;
        // Alignment of the lines of a multi-line text among themselves.
        public TextAlignments TextAlignment = TextAlignments.Left;
        public bool FixedWidth;
        public bool Bold;
        public int TextColor = 1;
        public int BackColor = 0;
        public int CharSpacing = 1;
        public int LineSpacing = 1;

        public TextCommand(string text)
        {
            Text = text;
        }

        internal override bool step(DisplayModel displayModel)
        {
            string[] lines = TextToContent.splitStringToStringArray(Text ?? "");
            int[,] content = TextToContent.getContent(lines, Font, FixedWidth, Bold, TextColor, BackColor, CharSpacing, LineSpacing, TextAlignment);
            int contentHeight = content.GetLength(0);
            int contentWidth = content.GetLength(1);

            int left = 0;
            if (HorPosition == HorPositions.Center)
            {
                left = (displayModel.Width - contentWidth) / 2;
            }
            else if (HorPosition == HorPositions.Right)
            {
                left = displayModel.Width - contentWidth;
            }
            int top = 0;
            if (VerPosition == VerPositions.Middle)
            {
                top = (displayModel.Height - contentHeight) / 2;
            }
            else if (VerPosition == VerPositions.Bottom)
            {
                top = displayModel.Height - contentHeight;
            }

            displayModel.Clear(BackColor);
            for (int row = 0; row < contentHeight; row++)
            {
                for (int col = 0; col < contentWidth; col++)
                {
                    displayModel.SetDot(left + col, top + row, content[row, col]);
                }
            }
            return true;
        }

        public override string ToString()
        {
            return "TextCommand(\"" + Text + "\")";
        }
    }
}
