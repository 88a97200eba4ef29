using System;
using System.Drawing;

namespace Selmerix.DiveAssistant.Printing
{
    /// <summary>
    /// A straight line of the page template, from StartPoint to EndPoint.
    /// </summary>
    public class PrintLine
    {
        private Point mStartPoint;
        private Point mEndPoint;
        private Color mLineColor = Color.Black;
        private int mWidth = 1;

        public PrintLine()
        {

        }

        public Point StartPoint
        {
            get { return mStartPoint; }
            set { mStartPoint = value; }
        }

        public Point EndPoint
        {
            get { return mEndPoint; }
            set { mEndPoint = value; }
        }

        public Color LineColor
        {
            get { return mLineColor; }
            set { mLineColor = value; }
        }

        /// <summary>
        /// The pen width, in the page units of the graphics drawn on.
        /// </summary>
        public int Width
        {
            get { return mWidth; }
            set { mWidth = value; }
        }

        /// <summary>
        /// Returns false instead of throwing, so one bad line never stops the rest of the page.
        /// </summary>
        public bool Print(Graphics printGraphics)
        {
            try
            {
                Pen pen = new Pen(mLineColor, mWidth);
                printGraphics.DrawLine(pen, mStartPoint, mEndPoint);
                pen.Dispose();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
