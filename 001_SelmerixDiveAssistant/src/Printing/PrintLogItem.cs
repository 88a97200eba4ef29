/*
 * Draws one named value of a dive onto a print page. Print asks Value to turn the LogItem name
 * into the dive's value and then picks how to draw it. Comments and Signature are handled as
 * framed boxes before the value's type is looked at. Value returns a bool for yes/no items and
 * text for the rest, and builds times through Time. Signature strokes go through PrintSignature,
 * which scales them to fit the box. The properties are plain settings that must be filled before
 * Print, as DefaultPrint does, and FontSize is in points because the font is built without a unit.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant.Printing
{
    /// <summary>
    /// One value of the dive printed at Location: LogItem is one of the names the template builder
    /// offers ("Dive Number", "Conditions Salt", ...), matched exactly.
    /// </summary>
    public class PrintLogItem
    {
        /// <summary>
        /// Compared with == against the names in Value, so case and spacing must match exactly; a
        /// name with no match prints nothing.
        /// </summary>
        private string mLogItem;
        private Point mLocation;
        private FontFamily mFont;
        private Color mFontColor;
        private int mFontSize;
        private bool mBold;
        private bool mItalic;

        public PrintLogItem()
        {

        }

        public string LogItem
        {
            get { return mLogItem; }
            set { mLogItem = value; }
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

        /// <summary>
        /// Draws the dive's value: "Comments" (465x250) and "Signature" (345x100) in a box, yes/no
        /// values as a ticked or empty box followed by the item name, the rest as text. An unknown
        /// name draws nothing; returns false instead of throwing, as PrintLabel does.
        /// </summary>
        public bool Print(Graphics printGraphics, Diver diver, Dive dive)
        {
            try
            {
                // Regular is zero, so OR-ing the two choices gives Regular, Bold, Italic or Bold
                // plus Italic.
                FontStyle style = (mBold ? FontStyle.Bold : FontStyle.Regular) | (mItalic ? FontStyle.Italic : FontStyle.Regular);
                Font font = new Font(mFont, mFontSize, style);
                SolidBrush sb = new SolidBrush(mFontColor);
                // This width-2 pen draws both the box outlines and the signature strokes.
                Pen pen = new Pen(mFontColor, 2);
                // Worked out once up front. For Comments and Signature it is null, which is why
                // those two names are tested by name before the type tests.
                object value = Value(dive);

                if (mLogItem == "Comments")
                {
                    printGraphics.DrawRectangle(pen, mLocation.X, mLocation.Y, 465, 250);
                    // The text rectangle is inset by 5 on each side, so long comments wrap inside
                    // the 465x250 frame and are clipped at its bottom.
                    printGraphics.DrawString(dive.Comment, font, sb, new RectangleF(mLocation.X + 5, mLocation.Y + 5, 455, 240));
                }
                else if (mLogItem == "Signature")
                {
                    printGraphics.DrawRectangle(pen, mLocation.X, mLocation.Y, 345, 100);
                    PrintSignature(printGraphics, pen, dive.Signature);
                }
                else if (value is bool)
                {
                    // Draws a flat 15x15 box, ticked when the value is true. The item's own name
                    // is printed 20 to the right, so the caption comes from LogItem and not from a
                    // separate label.
                    ControlPaint.DrawCheckBox(printGraphics, mLocation.X, mLocation.Y, 15, 15, (bool)value ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
                    printGraphics.DrawString(mLogItem, font, sb, mLocation.X + 20, mLocation.Y);
                }
                else if (value != null)
                {
                    printGraphics.DrawString((string)value, font, sb, mLocation.X, mLocation.Y);
                }

                pen.Dispose();
                sb.Dispose();
                font.Dispose();
                return true;
            }
            catch (Exception)
            {
                // Any error, such as a null Font or signature text that cannot be parsed, gives
                // false, so the rest of the page still prints.
                return false;
            }
        }

        /// <summary>
        /// The dive's value that LogItem names: a bool for the yes/no items, else the text to
        /// print; null for a name the template builder does not offer.
        /// </summary>
        private object Value(Dive dive)
        {
            switch (mLogItem)
            {
                case "ABT": return dive.ABT;
                case "Bottom Time": return Time(dive.TimeBottomHours, dive.TimeBottomMinutes);
                case "Buddy": return dive.DiveBuddy;
                // Ranks the verifier flags: Instructor beats Dive Master, which beats Buddy. For
                // example, with both Instructor and Buddy set the result is "Instructor"; with
                // none set the text is empty.
                case "Buddy Type": return dive.VerifierInstructor ? "Instructor" : dive.VerifierDiveMaster ? "Dive Master" : dive.VerifierBuddy ? "Buddy" : "";
                case "Conditions Fresh": return dive.ConditionsFresh;
                case "Conditions Salt": return dive.ConditionsSalt;
                case "Conditions Shore": return dive.ConditionsShore;
                case "Conditions Boat": return dive.ConditionsBoat;
                case "Conditions Waves": return dive.ConditionsWaves;
                case "Conditions Current": return dive.ConditionsCurrent;
                case "Conditions Surf": return dive.ConditionsSurf;
                case "Conditions Surge": return dive.ConditionsSurge;
                // Day as two digits, month as its abbreviated name in the current culture, and a
                // four-digit year.
                case "Date": return dive.DiveDate.ToString("dd-MMM-yyyy");
                case "Depth": return dive.Depth;
                case "Dive Number": return dive.DiveNo.ToString();
                case "Dive Rating": return dive.DiveRating;
                case "Dive Site": return dive.Site;
                // The Exposure None box shows the swim-suit flag.
                case "Exposure None": return dive.ExposureSwimSuit;
                case "Exposure Shorty": return dive.ExposureShorty;
                case "Exposure Wet Suit": return dive.ExposureWetsuit;
                case "Exposure Semi Dry": return dive.ExposureSemiDrysuit;
                case "Exposure Dry Suit": return dive.ExposureDrysuit;
                case "Exposure Gloves": return dive.ExposureGloves;
                case "Exposure Boots": return dive.ExposureBoots;
                case "Exposure Hood": return dive.ExposureHood;
                case "Location": return dive.Location;
                case "Operator": return dive.Operator;
                case "Operator Rating": return dive.OperatorRating;
                case "Pressure Start": return dive.PressureStart;
                case "Pressure End": return dive.PressureEnd;
                case "Pressure Group In": return dive.PressureGroupIn;
                case "Pressure Group Out": return dive.PressureGroupOut;
                case "RNT": return dive.RNT;
                case "Safety Stop": return dive.SafetyStop;
                case "Surface Interval": return Time(dive.SurfaceIntervalHours, dive.SurfaceIntervalMinutes);
                case "Time In": return Time(dive.TimeInHours, dive.TimeInMinutes);
                case "Time Out": return Time(dive.TimeOutHours, dive.TimeOutMinutes);
                case "Temperature Air": return dive.TemperatureAir;
                case "Temperature Surface": return dive.TemperatureSurface;
                case "Temperature Bottom": return dive.TemperatureBottom;
                case "Tank Size": return dive.TankSize;
                case "TBT": return dive.TBT;
                case "Visibility": return dive.Visibility;
                case "Weights": return dive.Weight;
            }
            // Reached for Comments, Signature and any name not listed above.
            return null;
        }

        /// <summary>
        /// HH:MM from the hours and minutes text boxes' values.
        /// </summary>
        private static string Time(string hours, string minutes)
        {
            // Pads each part to two digits: hours "7" and minutes "5" give "07:05". Longer parts
            // are left whole, so hours "123" stay "123".
            return hours.PadLeft(2, '0') + ":" + minutes.PadLeft(2, '0');
        }

        /// <summary>
        /// Draws the signature strokes ("x,y;x,y|x,y;..." in pixels of the 264x56 signature box)
        /// scaled into the 345x100 box, keeping their shape, centred from top to bottom.
        /// </summary>
        private void PrintSignature(Graphics printGraphics, Pen pen, string signature)
        {
            // Scaling by about 1.307 makes the width fill the box exactly: 264 x 1.307 ≈ 345.
            float scale = 345f / 264f;
            // The scaled height is 56 x 1.307 ≈ 73.2, so top sits about 13.4 below the box top,
            // which splits the spare 26.8 evenly.
            float top = mLocation.Y + (100 - 56 * scale) / 2;

            // The '|' character separates strokes, and empty pieces are dropped, so an empty
            // signature draws nothing and a trailing '|' does no harm.
            foreach (string stroke in signature.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] points = stroke.Split(';');
                PointF[] line = new PointF[points.Length];
                for (int i = 0; i < points.Length; i++)
                {
                    string[] xy = points[i].Split(',');
                    // Parsing with the invariant culture reads a decimal point the same way
                    // whatever the machine's locale. X and y share one scale, which keeps the
                    // signature's shape.
                    line[i] = new PointF(mLocation.X + float.Parse(xy[0], CultureInfo.InvariantCulture) * scale, top + float.Parse(xy[1], CultureInfo.InvariantCulture) * scale);
                }
                // DrawLines needs at least two points, so a stroke with a single point is skipped.
                if (line.Length > 1)
                    printGraphics.DrawLines(pen, line);
            }
        }
    }
}
