/*
 * Reads a print template from an XML file in the templates folder under the common application
 * data folder, turns its elements into print items, and prints one dive of one diver with them.
 * PrintDive stores the dive and diver, empties and refills printItems through LoadTemplate and the
 * Load helpers, sets the page orientation and calls PrintDocument.Print. The PrintPage handler
 * then draws every item in file order. The dive, diver, printItems and orientation fields carry
 * the state from loading to the handler, so they must be set before Print is called. LoadTemplates
 * lists the template file names a caller can choose from.
 */
using System;
using System.Collections.Generic;

using System.Xml;
using System.IO;
using System.Drawing.Printing;
using System.Drawing;


namespace Selmerix.DiveAssistant.Printing
{
    public class TemplatePrint
    {
        /// <summary>
        /// Set only by a page element in the template; only the exact text "landscape" turns
        /// landscape on, and anything else prints portrait.
        /// </summary>
        protected string orientation;
        
        protected Diver diver;
        protected Dive dive;

        /// <summary>
        /// Holds image, line, label, log item and profile objects in the order their elements
        /// appear, so later ones are drawn over earlier ones.
        /// </summary>
        protected List<Object> printItems = new List<object>();
        protected PrintDocument printDocument = new PrintDocument();

        public TemplatePrint()
        {
            // Subscribed once here, so each printDocument.Print call raises
            // printDocument_PrintPage.
            printDocument.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);
        }



        #region Public Methods : LoadTemplates()

        /// <summary>
        /// Returns the sorted names of the .xml files in the templates folder, without the folder
        /// part; on any error, such as a missing folder, the error is logged and the names gathered
        /// so far, usually none, are returned.
        /// </summary>
        public static List<string> LoadTemplates()
        {
            List<string> templates = new List<string>();
            string templateFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Selmerix\Dive Assistant\templates";

            try
            {
                DirectoryInfo directory = new DirectoryInfo(templateFolder);
                List<string> filters = new List<string>();
                filters.Add("*.xml");

                foreach (string filter in filters)
                {
                    foreach (string file in Directory.GetFiles(templateFolder, filter))
                    {
                        // Everything after the last backslash or slash is kept, so
                        // "...\templates\basic.xml" gives "basic.xml", which LoadTemplate joins
                        // back to the same folder.
                        int end = file.LastIndexOfAny(new char[] { '\\', '/' });
                        templates.Add(file.Substring(end + 1));
                    }
                }

                // Uses the default string comparer, so the order follows the current culture
                // rather than raw character codes.
                templates.Sort();
            }
            catch (Exception ex)
            {
                Log.LogEntry("Exception:" + ex.Message, "TemplatePrint", "LoadTemplates");
            }

            return templates;
        }

        #endregion

        #region Private Methods : LoadTemplate()

        /// <summary>
        /// Adds one item per known child of root to printItems and returns true; an element whose
        /// loader throws ends the loop with false, and items added before it stay in the list.
        /// </summary>
        private bool LoadTemplate(string template)
        {
            string templateFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Selmerix\Dive Assistant\templates\" + template;

            try
            {
              XmlDocument xDoc = new XmlDocument();
              // With no resolver the loader fetches nothing outside the file, such as a DTD it
              // points to.
              xDoc.XmlResolver = null;
              
              xDoc.Load(templateFile);

              // The indexer finds the document element only if it is named root; any other name
              // gives null, so the next line throws and the template counts as not loaded.
              XmlNode root = xDoc["root"];

              // Only the element children are read, so a comment between them is passed over.
              XmlNodeList xChildrenNodes = root.SelectNodes("*");

              foreach (XmlElement element in xChildrenNodes)
              {
                // Names are matched case-sensitively and any other element is skipped; a page
                // element changes orientation and adds no item.
                switch(element.Name)
                {
                    case "line":
                            printItems.Add(LoadLine(element));
                            break;
                    case "image":
                            printItems.Add(LoadImage(element));
                            break;
                    case "label":
                            printItems.Add(LoadLabel(element));
                            break;
                    case "logitem":
                            printItems.Add(LoadLogItem(element));
                            break;
                    case "profile":
                            printItems.Add(LoadProfile(element));
                            break;
                    case "page":
                            LoadPage(element);
                            break;
                };
                
              }

              return true;
            }
            catch (Exception ex)
            {
                Log.LogEntry("Exception:" + ex.Message, "TemplatePrint", "LoadTemplate");
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Returns false when the template did not load whole; what loaded is still printed.
        /// printItems is cleared first, so one instance can print several dives in turn.
        /// </summary>
        public bool PrintDive(Dive dive, Diver diver)
        {
            this.diver = diver;
            this.dive = dive;
            printItems.Clear();

            // The template name comes from the diver's settings; a template that fails to load
            // still prints what was read, or a blank page if nothing was.
            bool loaded = LoadTemplate(diver.DiverSettings.SelectedPrintTemplate);

            // Checked after loading, because LoadTemplate is what sets orientation from the page
            // element.
            if (orientation == "landscape")
            {
                printDocument.DefaultPageSettings.Landscape = true;
            }
            else
            {
                printDocument.DefaultPageSettings.Landscape = false;
            }

            // Print raises PrintPage, and the handler never sets HasMorePages, so one page is
            // printed from the fields set above.
            printDocument.Print();

            return loaded;
        }

        #region Print Doc

        /// <summary>
        /// Mono's libgdiplus draws a printed page in points (1/72 inch) and converts the page unit
        /// (1/100 inch) for lines, boxes and images, but DrawString takes its point and font size as
        /// points unconverted, so text lands 100/72 times too far and too large. With the page unit
        /// in points and 1/100 inch scaled in the transform, both agree. A preview page is a bitmap,
        /// where text already lands right.
        /// </summary>
        internal static void SetPageUnit(PrintDocument printDocument, Graphics graphic)
        {
            if (!printDocument.PrintController.IsPreview && Type.GetType("Mono.Runtime") != null)
            {
                graphic.PageUnit = GraphicsUnit.Point;
                graphic.ScaleTransform(0.72f, 0.72f);
            }
        }

        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics graphic = e.Graphics;
            SetPageUnit(printDocument, graphic);

            // Each item is dispatched on its type; log items and profiles also get the diver and
            // dive stored by PrintDive. Image and label items catch their own errors and return
            // false, which is ignored here, so the next item still draws.
            foreach (Object printItem in printItems)
            {

                if (printItem is PrintImage)
                {
                    ((PrintImage)printItem).Print(graphic);
                }
                else if (printItem is PrintLine)
                {
                    ((PrintLine)printItem).Print(graphic);
                }
                else if (printItem is PrintLabel)
                {
                    ((PrintLabel)printItem).Print(graphic);
                }
                else if (printItem is PrintLogItem)
                {
                    ((PrintLogItem)printItem).Print(graphic, diver, dive);
                }
                else if (printItem is PrintProfile)
                {
                    ((PrintProfile)printItem).Print(graphic, diver, dive);
                }
            }    
        }
        #endregion

        #region Page/Profile settings

        private void LoadPage(XmlElement xmlPage)
        {
            XmlElement xChildNode;

            xChildNode = xmlPage["orientation"];
            // A page element without an orientation child throws here, and LoadTemplate catches
            // it.
            orientation = xChildNode.InnerText;
            xChildNode = null;
        }

        #endregion

        #region Image

        /// <summary>
        /// Every child read here must exist and hold a whole number where one is converted;
        /// otherwise this throws and LoadTemplate stops.
        /// </summary>
        private PrintImage LoadImage(XmlElement xmlImage)
        {
            XmlElement xChildNode;

            PrintImage image = new PrintImage();

            xChildNode = xmlImage["path"];
            image.ImagePath = xChildNode.InnerText;

            Size size = new Size();
            
            xChildNode = xmlImage["height"];
            // Convert.ToInt32 on a string accepts only an integer such as "120"; "120.5" or empty
            // text throws a FormatException.
            size.Height = Convert.ToInt32(xChildNode.InnerText);

            xChildNode = xmlImage["width"];
            size.Width = Convert.ToInt32(xChildNode.InnerText);
            image.ImageSize = size;

            Point location = new Point();

            xChildNode = xmlImage["x"];
            location.X = Convert.ToInt32(xChildNode.InnerText);

            xChildNode = xmlImage["y"];
            location.Y = Convert.ToInt32(xChildNode.InnerText);

            image.Location = location;

            return image;
        }

        #endregion

        #region Line

        /// <summary>
        /// This loader never throws: the catch swallows a missing or bad child, the line keeps the
        /// fields set before the failure, and the rest stay at their defaults.
        /// </summary>
        private PrintLine LoadLine(XmlElement xmlLine)
        {
            XmlElement xChildNode;

            PrintLine line = new PrintLine();

            try
            {
                Point startPoint = new Point();

                xChildNode = xmlLine["startx"];
                startPoint.X = Convert.ToInt32(xChildNode.InnerText);

                xChildNode = xmlLine["starty"];
                startPoint.Y = Convert.ToInt32(xChildNode.InnerText);

                line.StartPoint = startPoint;

                Point endPoint = new Point();

                xChildNode = xmlLine["endx"];
                endPoint.X = Convert.ToInt32(xChildNode.InnerText);

                xChildNode = xmlLine["endy"];
                endPoint.Y = Convert.ToInt32(xChildNode.InnerText);

                line.EndPoint = endPoint;

                xChildNode = xmlLine["color"];
                // The number is a 32-bit ARGB value, so -16777216 (0xFF000000) is opaque black and
                // 0 is fully transparent black.
                line.LineColor = Color.FromArgb(Convert.ToInt32(xChildNode.InnerText));

                xChildNode = xmlLine["width"];
                line.Width = Convert.ToInt32(xChildNode.InnerText);

            }
            catch (Exception)
            {
            }

            return line;
        }

        #endregion

        #region Profile

        private PrintProfile LoadProfile(XmlElement xmlProfile)
        {
            XmlElement xChildNode;

            PrintProfile profile = new PrintProfile();

            Point location = new Point();

            xChildNode = xmlProfile["x"];
            location.X = Convert.ToInt32(xChildNode.InnerText);

            xChildNode = xmlProfile["y"];
            location.Y = Convert.ToInt32(xChildNode.InnerText);

            profile.Location = location;

            Size size = new Size();

            xChildNode = xmlProfile["width"];
            int x = Convert.ToInt32(xChildNode.InnerText);

            // The profile box is at least 200 wide and 100 high: a width of 150 becomes 200, and a
            // width of 350 stays 350.
            if (x < 200)
                size.Width = 200;
            else
                size.Width = x;
            
            xChildNode = xmlProfile["height"];
            int y = Convert.ToInt32(xChildNode.InnerText);
            
            if (y < 100)
                size.Height = 100;
            else
                size.Height = y;

            profile.ImageSize = size;

            xChildNode = xmlProfile["bordercolour"];
            // Both colours are ARGB integers, read the same way as line colours.
            profile.BorderColour = Color.FromArgb(Convert.ToInt32(xChildNode.InnerText));

            xChildNode = xmlProfile["profilelinecolour"];
            profile.ProfileLineColour = Color.FromArgb(Convert.ToInt32(xChildNode.InnerText));

            xChildNode = xmlProfile["showborder"];
            // Convert.ToBoolean takes "true" or "false" in any letter case; other text throws.
            profile.ShowBorder = Convert.ToBoolean(xChildNode.InnerText);

            xChildNode = xmlProfile["profilelinewidth"];
            profile.ProfileLineWidth = Convert.ToInt32(xChildNode.InnerText);

            return profile;
        }
        #endregion

        #region Label

        /// <summary>
        /// Every child read here must be present, or this throws and LoadTemplate stops.
        /// </summary>
        private PrintLabel LoadLabel(XmlElement xmlLabel)
        {
            XmlElement xChildNode;

            PrintLabel label = new PrintLabel();

            xChildNode = xmlLabel["text"];
            label.LabelText = xChildNode.InnerText;


            xChildNode = xmlLabel["bold"];
            label.Bold = Convert.ToBoolean(xChildNode.InnerText);


            xChildNode = xmlLabel["italic"];
            label.Italic = Convert.ToBoolean(xChildNode.InnerText);

            xChildNode = xmlLabel["font"];
            string fontName = xChildNode.InnerText;
            FontFamily fontFamily = FontFamily.GenericSerif;
            // The name is compared with each installed family, case and culture sensitive; with no
            // match the label falls back to the generic serif family.
            foreach (FontFamily family in FontFamily.Families)
            {
                if (fontName.CompareTo(family.Name) == 0)
                {
                    fontFamily = family;
                }
            }
            label.Font = fontFamily;
            
                     
            xChildNode = xmlLabel["size"];
            label.FontSize = Convert.ToInt32(xChildNode.InnerText);

            xChildNode = xmlLabel["color"];
            label.FontColor = Color.FromArgb(Convert.ToInt32(xChildNode.InnerText));
          
            Point location = new Point();

            xChildNode = xmlLabel["x"];
            location.X = Convert.ToInt32(xChildNode.InnerText);

            xChildNode = xmlLabel["y"];
            location.Y = Convert.ToInt32(xChildNode.InnerText);

            label.Location = location;

            return label;
        }
        #endregion

        /// <summary>
        /// Read the same way as LoadLabel, except that the item child's text goes to LogItem in
        /// place of label text; a missing child throws the same way.
        /// </summary>
        private PrintLogItem LoadLogItem(XmlElement xmlLogItem)
        {
            XmlElement xChildNode;

            PrintLogItem logItem = new PrintLogItem();

            xChildNode = xmlLogItem["item"];
            logItem.LogItem = xChildNode.InnerText;


            xChildNode = xmlLogItem["bold"];
            logItem.Bold = Convert.ToBoolean(xChildNode.InnerText);


            xChildNode = xmlLogItem["italic"];
            logItem.Italic = Convert.ToBoolean(xChildNode.InnerText);

            xChildNode = xmlLogItem["font"];
            string fontName = xChildNode.InnerText;
            FontFamily fontFamily = FontFamily.GenericSerif;
            // If several installed families compare equal to the name, the last one found is kept;
            // with none, generic serif is used.
            foreach (FontFamily family in FontFamily.Families)
            {
                if (fontName.CompareTo(family.Name) == 0)
                {
                    fontFamily = family;
                }
            }
            logItem.Font = fontFamily;


            xChildNode = xmlLogItem["size"];
            logItem.FontSize = Convert.ToInt32(xChildNode.InnerText);

            xChildNode = xmlLogItem["color"];
            logItem.FontColor = Color.FromArgb(Convert.ToInt32(xChildNode.InnerText));

            Point location = new Point();

            xChildNode = xmlLogItem["x"];
            location.X = Convert.ToInt32(xChildNode.InnerText);

            xChildNode = xmlLogItem["y"];
            location.Y = Convert.ToInt32(xChildNode.InnerText);

            logItem.Location = location;

            return logItem;
        }
    }


}
