/*
 * Draws a dive's depth-over-time profile as a line chart onto a supplied Graphics, inside the box
 * set by Location and ImageSize. Print is the single entry point: it stores the dive and graphics
 * in fields, builds a shared font, pens and brushes, and parses the dive's profile text into
 * points. Only when there is at least one point does it run the drawing steps, in a fixed order.
 * The plot bounds and maxima are fields shared between those steps, so each step relies on the
 * earlier ones having set them. Any exception during the run makes Print return false instead of
 * propagating.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant.Printing
{
    public class PrintProfile
    {
        #region VARIABLES

        Diver diver;
        Dive dive;
        private Size mSize;
        private Point mLocation;
        private Color mBorderColour;
        private Color mProfileLineColour;
        private int mProfileLineWidth;
        private bool mShowBorder;

        Graphics printGraphics;

        SolidBrush mBrush;
        Font mFont;
        Pen mPen;

        Brush borderBrush;
        Pen borderPen;

        /// <summary>
        /// Plot-area bounds in page coordinates, inset from the outer box: 45 on the left for depth
        /// labels, 10 on the right and bottom, and 20 on top once PrintProfileLines has set them.
        /// </summary>
        int startX;
        int endX;
        int startY;
        int endY;
        int midX;
        int midY;

        List<ProfilePoint> profilePoints = new List<ProfilePoint>();

        /// <summary>
        /// Largest time and depth among the loaded points; after CalculateMaxValues, maxDepth also
        /// includes 10 units of padding.
        /// </summary>
        int maxTime = 0;
        float maxDepth = 0.0f;

        #endregion

        #region CONSTRUCTORS

        public PrintProfile()
            : base()
        {

        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// The plot is inset inside this size, so widths under 55 or heights under 30 leave a zero
        /// or negative plot span.
        /// </summary>
        public Size ImageSize
        {
            get
            {
                return mSize;
            }
            set
            {
                mSize = value;
            }
        }

        public Point Location
        {
            get
            {
                return mLocation;
            }
            set
            {
                mLocation = value;
            }
        }

        public Color BorderColour
        {
            get
            {
                return mBorderColour;
            }
            set
            {
                mBorderColour = value;
            }
        }

        public Color ProfileLineColour
        {
            get
            {
                return mProfileLineColour;
            }
            set
            {
                mProfileLineColour = value;
            }
        }

        /// <summary>
        /// Used as the pen width for the profile trace.
        /// </summary>
        public int ProfileLineWidth
        {
            get
            {
                return mProfileLineWidth;
            }
            set
            {
                mProfileLineWidth = value;
            }
        }

        public bool ShowBorder
        {
            get
            {
                return mShowBorder;
            }
            set
            {
                mShowBorder = value;
            }
        }

        #endregion

        #region PUBLIC METHODS

        //method to draw the profile
        public bool Print(Graphics printGraphics, Diver diver, Dive dive)
        {
            try
            {
                this.diver = diver;
                this.dive = dive;
                this.printGraphics = printGraphics;

                mBrush = new SolidBrush(Color.Black);
                mFont = new Font(FontFamily.GenericSansSerif, 10.0f);
                mPen = new Pen(mBrush, 1.0f);

                borderBrush = new SolidBrush(BorderColour);
                borderPen = new Pen(borderBrush, 1.0f);

                // Preliminary bounds only: PrintProfileLines recomputes them with a 20-unit top
                // margin and also sets midY, and the later steps use those values.
                startX = mLocation.X + 45;
                endX = mLocation.X + mSize.Width - 10;
                startY = mLocation.Y + 10;
                endY = mLocation.Y + mSize.Height - 10;
                midX = (startX + endX) / 2;


                LoadProfilePoints();

                // With no points nothing is drawn, not even the border, and Print still returns
                // true.
                if (profilePoints.Count > 0)
                {
                    PrintBorder();

                    // PrintProfileLines sets the final startY that PrintProfilePoints uses, and
                    // CalculateMaxValues must come before PrintLimits and PrintProfilePoints
                    // because both of them read maxTime and maxDepth.
                    PrintProfileLines();

                    CalculateMaxValues();

                    PrintLimits();

                    PrintProfilePoints();
                }


                mBrush.Dispose();
                mFont.Dispose();
                mPen.Dispose();
                borderPen.Dispose();
                borderBrush.Dispose();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region PRIVATE METHODS

        private bool PrintBorder()
        {
            if (this.ShowBorder)
            {
                printGraphics.DrawRectangle(borderPen, this.Location.X, this.Location.Y, mSize.Width, mSize.Height);
            }

            return true;
        }

        /// <summary>
        /// Draws the time axis across the top of the plot and the depth axis down its left side, so
        /// depth grows downward. The unit reads (m) only when dive.Unit is exactly "metric"; any
        /// other value gives (ft).
        /// </summary>
        private bool PrintProfileLines()
        {
            startX = mLocation.X + 45;
            endX = mLocation.X + mSize.Width - 10;
            startY = mLocation.Y + 20;
            endY = mLocation.Y + mSize.Height - 10;
            midX = (startX + endX) / 2;
            midY = (startY + endY) / 2;

            Point pt1 = new Point(startX, startY);
            Point pt2 = new Point(endX, startY);
            printGraphics.DrawLine(borderPen, pt1, pt2);

            pt1 = new Point(startX, startY);
            pt2 = new Point(startX, endY);
            printGraphics.DrawLine(borderPen, pt1, pt2);

            printGraphics.DrawString("depth", mFont, borderBrush, this.Location.X + 2, midY - 18);
            if (dive.Unit == "metric")
            {
                printGraphics.DrawString("(m)", mFont, borderBrush, this.Location.X + 2, midY - 3);
            }
            else
            {
                printGraphics.DrawString("(ft)", mFont, borderBrush, this.Location.X + 2, midY - 3);
            }

            printGraphics.DrawString("time (min)", mFont, borderBrush, midX - 40, this.Location.Y + 2);

            return true;
        }

        private void LoadProfilePoints()
        {
            // The list and maxima are reset, so a second Print plots only this dive's points.
            profilePoints.Clear();
            maxTime = 0;
            maxDepth = 0.0f;
            // The profile is "time,depth" pairs separated by '|', such as "0,0|60,5.5|120,12", the
            // depth with a decimal point whatever the culture; an entry without a comma or with
            // non-numeric text throws.
            if (dive.DiveProfile != "")
            {
                String line = dive.DiveProfile;
                String[] arr;
                String[] items;

                int time;
                float depth;

                ProfilePoint pt;

                arr = line.Split(new Char[] { '|' });

                foreach (String s in arr)
                {
                    items = s.Split(new Char[] { ',' });
                    time = Convert.ToInt32(items[0]);
                    depth = Convert.ToSingle(items[1], CultureInfo.InvariantCulture);

                    pt = new ProfilePoint();
                    pt.Time = time;
                    pt.Depth = depth;

                    profilePoints.Add(pt);
                }
            }
        }

        /// <summary>
        /// Because the scan starts from the zeroes set in LoadProfilePoints, a negative time or
        /// depth never becomes a maximum.
        /// </summary>
        private void CalculateMaxValues()
        {
            foreach (ProfilePoint pt in profilePoints)
            {
                if (pt.Depth > maxDepth)
                {
                    maxDepth = pt.Depth;
                }

                if (pt.Time > maxTime)
                {
                    maxTime = pt.Time;
                }
            }

            // Leaves headroom below the deepest point: a deepest point of 32.5 gives maxDepth
            // 42.5, so the trace reaches about 76% of the plot height.
            maxDepth += 10;
        }

        /// <summary>
        /// Labels the axis ends: 0 at the shared corner, whole minutes at the right end of the time
        /// axis, and the padded maximum depth at the bottom of the depth axis.
        /// </summary>
        private void PrintLimits()
        {
            printGraphics.DrawString("0", mFont, borderBrush, this.Location.X + 34, this.Location.Y + 4);

            // Label widths assume about 8 units per character and are used to right-align the
            // labels. For example, maxTime 150 shows "2" after integer division, and that label
            // starts 8 units left of endX.
            int timeLength = ((maxTime / 60).ToString().Length * 8);
            int depthLength = (maxDepth.ToString().Length * 8);

            printGraphics.DrawString((maxTime / 60).ToString(), mFont, borderBrush, endX - timeLength, this.Location.Y + 4);
            printGraphics.DrawString(maxDepth.ToString(), mFont, borderBrush, startX - depthLength - 4, endY - 8);
        }

        private void PrintProfilePoints()
        {
            int width = endX - startX;
            int height = endY - startY;

            Brush profileBrush = new SolidBrush(ProfileLineColour);
            Pen profilePen = new Pen(profileBrush, ProfileLineWidth);

            // The trace starts at the corner, which is time 0 at depth 0, so the first segment
            // runs from the surface down to the first point.
            Point pt1 = new Point(startX, startY);
            Point pt2 = new Point(startX, startY);

            foreach (ProfilePoint pt in profilePoints)
            {
                // Multiplying before the integer division keeps precision: time 60 with width 300
                // and maxTime 240 lands 75 right of startX. If every time is 0, maxTime is 0 and
                // this division throws, so Print returns false.
                pt2.X = (pt.Time * width / maxTime) + startX;

                // Depth is scaled as a float and then rounded by Convert.ToInt32: depth 12 with
                // height 200 and maxDepth 42 gives 57.14, drawn 57 below startY.
                pt2.Y = Convert.ToInt32(pt.Depth * height / maxDepth) + startY;

                printGraphics.DrawLine(profilePen, pt1, pt2);

                // Each segment's end becomes the next segment's start, which joins the points into
                // one continuous line.
                pt1.X = pt2.X;
                pt1.Y = pt2.Y;
            }

            profilePen.Dispose();
            profileBrush.Dispose();
        }

        #endregion
    }
}
