/*
 * Holds the size, position and relative file name of one picture on a printed template and draws
 * it stretched to that size, loading the file from the templates\images folder under the common
 * application data folder.
 */
using System;
using System.Drawing;

namespace Selmerix.DiveAssistant.Printing
{
    public class PrintImage
    {
        private Size mSize;
        private Point mLocation;
        private string mImagePath = null;
	
        public PrintImage()
	    {

	    }

        public Size ImageSize
        {
            get { return mSize; }
            set { mSize = value; }
        }

        public Point Location
        {
            get { return mLocation; }
            set { mLocation = value; }
        }

        public string ImagePath
        {
            get { return mImagePath; }
            set { mImagePath = value; }
        }

        public bool Print(Graphics printGraphics)
        {
            try
            {
                string filePathPrefix = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Selmerix\Dive Assistant\templates\images\";
                // Backslashes in the prefix and in the template's path both become the platform
                // separator, so a path such as "logo\a.png" also resolves on Unix; a missing or
                // unreadable file ends in false.
                printGraphics.DrawImage(Image.FromFile((filePathPrefix+mImagePath).Replace('\\', System.IO.Path.DirectorySeparatorChar)), mLocation.X, mLocation.Y, mSize.Width, mSize.Height);
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
    }
}
