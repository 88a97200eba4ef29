/*
 * Prints one dive on one page of a PrintDocument. PrintDive stores the dive and diver in fields
 * and calls Print, and the PrintPage handler reads those fields to draw everything at fixed page
 * positions. The handler builds short-lived PrintLabel and PrintLogItem objects through the Label
 * and LogItem helpers, plus a PrintProfile for the depth graph, and each one draws itself onto the
 * page's graphics. The layout runs from top to bottom: the title, a name and value grid, the
 * yes/no boxes beside the signature box, the profile, and then the comments box.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace Selmerix.DiveAssistant.Printing
{
    /// <summary>
    /// Prints one dive on a fixed page, with no template: the watermark behind the dive's values,
    /// its yes/no items, the depth profile, the comments and the signature.
    /// </summary>
    public class DefaultPrint
    {
        /// <summary>
        /// The text items, printed as name and value in two columns of 14.
        /// </summary>
        private static readonly string[] values = { "Dive Number", "Date", "Location", "Dive Site", "Depth", "Bottom Time", "Time In", "Time Out", "Surface Interval", "Pressure Group In", "Pressure Group Out", "RNT", "ABT",
            "TBT", "Pressure Start", "Pressure End", "Tank Size", "Weights", "Temperature Air", "Temperature Surface", "Temperature Bottom", "Visibility", "Buddy", "Buddy Type", "Operator", "Operator Rating", "Dive Rating" };

        /// <summary>
        /// The yes/no items, printed as boxes in two columns of 9.
        /// </summary>
        private static readonly string[] checks = { "Safety Stop", "Conditions Fresh", "Conditions Salt", "Conditions Shore", "Conditions Boat", "Conditions Waves", "Conditions Current", "Conditions Surf", "Conditions Surge",
            "Exposure None", "Exposure Shorty", "Exposure Wet Suit", "Exposure Semi Dry", "Exposure Dry Suit", "Exposure Gloves", "Exposure Boots", "Exposure Hood" };

        protected Diver diver;
        protected Dive dive;
        /// <summary>
        /// The PrintPage handler is attached once in the constructor, so every Print call draws
        /// with this class's layout.
        /// </summary>
        protected PrintDocument printDocument = new PrintDocument();

        public DefaultPrint()
        {
            printDocument.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);
        }

        /// <summary>
        /// Prints the dive on one page of the default printer; always returns true.
        /// </summary>
        public bool PrintDive(Dive dive, Diver diver)
        {
            // The handler has no other way to reach the dive and diver, so these fields must be
            // set before Print is called.
            this.diver = diver;
            this.dive = dive;

            // Print raises PrintPage, and the handler never sets HasMorePages, so the job is
            // always a single page.
            printDocument.Print();

            return true;
        }

        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics graphic = e.Graphics;
            // Runs before any drawing, because the fixed coordinates below depend on the page unit
            // of graphic.
            TemplatePrint.SetPageUnit(printDocument, graphic);
            Bitmap watermark = Properties.Resources.diver_watermark_2006___smaller;
            // Centres the watermark in the margin box: left is the margin left plus (margin width
            // - image width) / 2, and top is worked out the same way.
            graphic.DrawImage(watermark, e.MarginBounds.Left + (e.MarginBounds.Width - watermark.Width) / 2, e.MarginBounds.Top + (e.MarginBounds.Height - watermark.Height) / 2, watermark.Width, watermark.Height);

            Label("Dive " + dive.DiveNo + " - " + diver.ToString(), 14, 100, 95).Print(graphic);

            for (int i = 0; i < values.Length; i++)
            {
                // Two columns of 14 rows, 18 apart: i / 14 picks the column and i % 14 the row.
                // Item 14, Pressure Start, opens the second column at (430, 135), and the last row
                // sits at y 369. Each value is drawn 140 to the right of its name.
                int x = 100 + (i / 14) * 330;
                int y = 135 + (i % 14) * 18;
                Label(values[i], 10, x, y).Print(graphic);
                LogItem(values[i], x + 140, y).Print(graphic, diver, dive);
            }

            for (int i = 0; i < checks.Length; i++)
            {
                // Nine rows per column, 145 apart, starting at y 400. Item 9, Exposure None,
                // starts the second column at (245, 400), and the lowest box is at y 544.
                LogItem(checks[i], 100 + (i / 9) * 145, 400 + (i % 9) * 18).Print(graphic, diver, dive);
            }

            Label("Signature", 10, 405, 400).Print(graphic);
            // The box is 100 high, so it ends at 520, above the profile at 575.
            LogItem("Signature", 405, 420).Print(graphic, diver, dive);

            PrintProfile profile = new PrintProfile();
            profile.Location = new Point(100, 575);
            // The profile spans y 575 to 725, which leaves room for the comments box that starts
            // at 735.
            profile.ImageSize = new Size(650, 150);
            profile.BorderColour = Color.Black;
            profile.ProfileLineColour = Color.Blue;
            profile.ProfileLineWidth = 2;
            profile.ShowBorder = true;
            profile.Print(graphic, diver, dive);

            LogItem("Comments", 100, 735).Print(graphic, diver, dive);
        }

        /// <summary>
        /// Builds a black sans-serif label at (x, y) in the given size.
        /// </summary>
        private static PrintLabel Label(string text, int size, int x, int y)
        {
            PrintLabel label = new PrintLabel();
            label.LabelText = text;
            label.Font = FontFamily.GenericSansSerif;
            label.FontSize = size;
            label.FontColor = Color.Black;
            label.Location = new Point(x, y);
            return label;
        }

        /// <summary>
        /// Works like Label, but every value prints at size 10; Bold and Italic stay false, so the
        /// style is regular.
        /// </summary>
        private static PrintLogItem LogItem(string item, int x, int y)
        {
            PrintLogItem logItem = new PrintLogItem();
            logItem.LogItem = item;
            logItem.Font = FontFamily.GenericSansSerif;
            logItem.FontSize = 10;
            logItem.FontColor = Color.Black;
            logItem.Location = new Point(x, y);
            return logItem;
        }
    }
}
