/*
 * Holds the text, font family, size, colour, style and position of one fixed piece of text on a
 * printed template and draws it on a page's Graphics. Each call builds a fresh brush, font and
 * format and disposes them after drawing.
 */
using System;
using System.Drawing;

namespace Selmerix.DiveAssistant.Printing
{
    public class PrintLabel
    {
        private string mLabelText;
        private Point mLocation;
        private FontFamily mFont;
        private Color mFontColor;
        private int mFontSize;
        private bool mBold;
        private bool mItalic;

        public PrintLabel()
	    {

	    }

        public string LabelText
        {
            get { return mLabelText; }
            set { mLabelText = value; }
        }

        public Point Location
        {
            get { return mLocation; }
            set { mLocation = value; }
        }

        public FontFamily Font
        {
            get { return mFont; }
            set { mFont = value; }
        }

        public int FontSize
        {
            get { return mFontSize; }
            set { mFontSize = value; }
        }

        public bool Bold
        {
            get { return mBold; }
            set { mBold = value; }
        }

        public bool Italic
        {
            get { return mItalic; }
            set { mItalic = value; }
        }

        public Color FontColor
        {
            get { return mFontColor; }
            set { mFontColor = value; }
        }

        public bool Print(Graphics printGraphics)
        {
            try
            {
                SolidBrush sb = new SolidBrush(mFontColor);
                // Regular is zero, so it adds nothing to the OR: bold and italic both set gives
                // Bold|Italic, and neither set gives Regular.
                FontStyle style = (mBold ? FontStyle.Bold : FontStyle.Regular) | (mItalic ? FontStyle.Italic : FontStyle.Regular);
                // The size is taken in points, the Font default unit; a null family or a size of
                // zero or less throws and ends in false.
                Font labelFont = new Font(mFont, mFontSize, style);
                StringFormat format = new StringFormat();
                // The text is placed with its top-left corner at Location.
                printGraphics.DrawString(mLabelText, labelFont, sb, mLocation.X, mLocation.Y, format);
                format.Dispose();
                labelFont.Dispose();
                sb.Dispose();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
