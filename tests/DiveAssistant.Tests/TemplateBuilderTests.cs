/*
 * Drives the template builder form as a user would, reaching its private controls and event
 * handlers by reflection, and checks the rows it lists, the page its preview draws and the
 * template files it saves and opens. Builder waits out the splash screen before showing the form.
 * Type, Call and WithFile then fill fields, fire handlers and answer the dialogs those handlers
 * raise. Page prints the document into a preview bitmap whose pixels are read or counted. Pictures
 * go in the shared templates images folder and files in fresh temp folders, and each test that
 * makes them deletes them in a finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DiveAssistant.TemplateBuilder;
using Selmerix.DiveAssistant;
using Selmerix.DiveAssistant.Printing;
using Xunit;

namespace DiveAssistant.Tests
{
	/// <summary>
	/// The tests share the images folder, so each names its files with a new GUID.
	/// </summary>
	public class TemplateBuilderTests
	{
		/// <summary>
		/// Shared folder under common application data; a template saved in its parent folder is
		/// listed by TemplatePrint.LoadTemplates, as one test checks.
		/// </summary>
		static readonly string Images = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/Selmerix/Dive Assistant/templates/images";

		/// <summary>The builder shown, as at start; its images folder made if missing.</summary>
		static FormTemplateBuilder Builder()
		{
			bool splash;
			// The splash flag is dropped here; only the splash test asks for it.
			return Builder(out splash);
		}

		/// <summary>
		/// The builder, shown once the splash screen it starts has come and gone (splash tells
		/// whether it came): the splash screen runs a message loop on a thread of its own, and
		/// Mono's X11 driver hangs or crashes when two threads work its windows at once.
		/// </summary>
		static FormTemplateBuilder Builder(out bool splash)
		{
			// CreateDirectory does nothing when the folder already exists, so every call can make
			// it.
			Directory.CreateDirectory(Images);
			FormTemplateBuilder form = new FormTemplateBuilder();
			splash = false;
			// Up to 500 rounds of 20 ms, about ten seconds; if the splash never shows, the loop
			// runs them all and splash stays false.
			for (int i = 0; i < 500; i++)
			{
				// Application.OpenForms is copied into an ArrayList, a snapshot, because the
				// splash thread may open or close its form while this thread reads.
				bool open = new ArrayList(Application.OpenForms).OfType<Splashscreen>().Any();
				// Ends only once the splash has been seen open in an earlier round and is now
				// closed: open false, true, true, false breaks in the fourth round.
				if (splash && !open)
					break;
				splash |= open;
				System.Threading.Thread.Sleep(20);
			}
			form.Show();
			return form;
		}

		static object Field(Form form, string name)
		{
			// GetField returns null for a misspelled name, and GetValue on it then throws
			// NullReferenceException, so a renamed field fails the test here.
			return typeof(FormTemplateBuilder).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		static Control C(Form form, string name)
		{
			return (Control)Field(form, name);
		}

		static ListView.ListViewItemCollection Rows(Form form)
		{
			// Each row's Tag holds the print item object the row lists, which the tests cast to
			// PrintLabel, PrintLine and the rest.
			return ((ListView)Field(form, "listViewPrintItems")).Items;
		}

		/// <summary>Calls one of the form's event handlers, as its control would.</summary>
		static void Call(Form form, string handler)
		{
			// A misspelled handler name leaves m null, and the next line throws
			// NullReferenceException.
			MethodInfo m = typeof(FormTemplateBuilder).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
			Type args = m.GetParameters()[1].ParameterType;
			// The sender is always null. A handler taking MouseEventArgs gets a single left click
			// at (0, 0), and every other handler gets EventArgs.Empty, so a handler needing a
			// narrower args type makes Invoke throw ArgumentException.
			m.Invoke(form, new object[] { null, args == typeof(MouseEventArgs) ? new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) : EventArgs.Empty });
		}

		/// <summary>Types into each named text box and leaves it, as the user does.</summary>
		static void Type(Form form, params string[] boxAndText)
		{
			// Arguments come in pairs of box name and text; an odd count throws
			// IndexOutOfRangeException on the last name.
			for (int i = 0; i < boxAndText.Length; i += 2)
			{
				C(form, boxAndText[i]).Text = boxAndText[i + 1];
				// The Leave handler is where the form reads the entry: an unreadable number such
				// as "ten" is cleared, and a profile width under 200 is raised to 200.
				Call(form, boxAndText[i] + "_Leave");
			}
		}

		/// <summary>
		/// Runs a File menu command whose file dialog is answered with the given file; buttons
		/// answer the dialog and any question before it.
		/// </summary>
		static void WithFile(Form form, string command, string dialog, string file, params string[] buttons)
		{
			((FileDialog)Field(form, dialog)).FileName = file;
			// The file name is set before the command runs, so the dialog that command opens is
			// answered with that file.
			Dialogs.Answer(() => Call(form, command), buttons);
		}

		/// <summary>The page as the preview draws it.</summary>
		static Bitmap Page(Form form)
		{
			// The document keeps this preview controller after the call; each call installs a
			// fresh one, so each page shows the items as they are at that moment.
			PrintDocument doc = (PrintDocument)Field(form, "printDocument1");
			PreviewPrintController preview = new PreviewPrintController();
			doc.PrintController = preview;
			doc.Print();
			return (Bitmap)preview.GetPreviewPageInfo()[0].Image;
		}

		/// <summary>The dark pixels of a page in the strip 250 x 35 page units from (0, y), as a label at y draws.</summary>
		static int Ink(Bitmap page, int y)
		{
			// Page units are scaled to pixels by page.Width / 827. On an 827-pixel-wide page the
			// strip is columns 0 to 249 and rows y to y + 34; on a 1654-pixel-wide page it is
			// columns 0 to 499 and rows 2y to 2y + 69.
			int ink = 0;
			// i runs across the page and j down; a pixel counts as ink when its brightness is
			// under 0.5.
			for (int i = 0; i < 250 * page.Width / 827; i++)
				for (int j = y * page.Width / 827; j < (y + 35) * page.Width / 827; j++)
					ink += page.GetPixel(i, j).GetBrightness() < 0.5 ? 1 : 0;
			return ink;
		}

		static void AddLine(Form form, int x1, int y1, int x2, int y2, Color colour)
		{
			Call(form, "buttonLineCancel_Click");
			// Each coordinate goes in as typed text through its box's Leave handler.
			Type(form, "textBoxLineFromX", x1.ToString(), "textBoxLineFromY", y1.ToString(), "textBoxLineToX", x2.ToString(), "textBoxLineToY", y2.ToString());
			((ColorDialog)Field(form, "colorDialog1")).Color = colour;
			// The colour is set on the shared colour dialog before the panel click opens it, and
			// OK takes it; width index 4 is read back as a line width of 5 in the first test.
			Dialogs.Answer(() => Call(form, "panelLineColour_MouseClick"), "OK");
			((ComboBox)C(form, "comboBoxLineWidth")).SelectedIndex = 4;
			Call(form, "buttonLineAdd_Click");
		}

		/// <summary>An empty folder of its own, so that the file dialogs list little.</summary>
		static string NewFolder()
		{
			// The "N" format gives 32 hex digits with no hyphens, so each call makes a new folder;
			// callers delete it with its contents.
			return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tb-" + Guid.NewGuid().ToString("N"))).FullName;
		}

		/// <summary>A 40x20 blue picture in the templates' images folder; returns its file name.</summary>
		static string NewImage()
		{
			// A unique name per call keeps tests from sharing, or deleting, each other's picture
			// in the shared folder.
			string image = "tb-" + Guid.NewGuid().ToString("N") + ".png";
			Directory.CreateDirectory(Images);
			using (Bitmap blue = new Bitmap(40, 20))
			{
				using (Graphics g = Graphics.FromImage(blue))
					g.Clear(Color.Blue);
				// Saved as PNG in the images folder, so the image tab's reload lists it under this
				// file name.
				blue.Save(Path.Combine(Images, image), System.Drawing.Imaging.ImageFormat.Png);
			}
			return image;
		}

		/// <summary>A label, a log item, the image, a red line and a profile box, each from its tab.</summary>
		static void AddOneOfEach(Form form, string image)
		{
			// This 14-point bold label at (10, 20) is what Ink(page, 20) measures.
			Type(form, "textBoxLabelText", "My dives", "textBoxLabelLocationX", "10", "textBoxLabelLocationY", "20");
			((CG.FontCombo.CGFontCombo)Field(form, "m_fontCombo")).SelectedFontFamily = FontFamily.GenericSansSerif;
			((ComboBox)C(form, "comboBoxLabelFontSize")).Text = "14";
			((CheckBox)C(form, "checkBoxLabelBold")).Checked = true;
			Call(form, "buttonLabelAdd_Click");

			((ComboBox)C(form, "comboBoxLogItem")).Text = "Dive Site";
			// The log item sits at (10, 60), the strip that Ink(page, 60) measures.
			Type(form, "textBoxLogItemLocationX", "10", "textBoxLogItemLocationY", "60");
			((CG.FontCombo.CGFontCombo)Field(form, "m_fontComboLog")).SelectedFontFamily = FontFamily.GenericSerif;
			((ComboBox)C(form, "comboBoxLogItemFontSize")).Text = "12";
			((CheckBox)C(form, "checkBoxLogItemFontBold")).Checked = true;
			Call(form, "buttonLogItemAdd_Click");

			// Reload comes first so the new picture is in the image list when its name is chosen.
			Call(form, "buttonImageReload_Click");
			((ComboBox)C(form, "comboBoxImageList")).Text = image;
			// Choosing the picture fills the size boxes from the file, 40 wide; the size is then
			// doubled to 80 by 40 at (300, 0), so page pixel (340, 20) falls inside the blue.
			Assert.Equal("40", C(form, "textBoxImageSizeX").Text);
			Type(form, "textBoxImageLocationX", "300", "textBoxImageLocationY", "0", "textBoxImageSizeX", "80", "textBoxImageSizeY", "40");
			Call(form, "buttonImageAdd_Click");

			// A red line along y = 200 from x 0 to 400 covers page pixel (200, 200).
			AddLine(form, 0, 200, 400, 200, Color.Red);

			// A width of 150 is under the profile's least width and is raised to 200 when its box
			// is left.
			Type(form, "textBoxProfileLocationX", "0", "textBoxProfileLocationY", "300", "textBoxProfileSizeX", "150", "textBoxProfileSizeY", "120");
			((ComboBox)C(form, "comboBoxProfileLineWidth")).Text = "2";
			Call(form, "buttonProfileAdd_Click");
		}

		/// <summary>Each row's type, details, x and y, one row a line.</summary>
		static string List(Form form)
		{
			// One "type|details|x|y" line per row, such as "line|(1, 1) to (9, 1)|1|1".
			string list = "";
			foreach (ListViewItem row in Rows(form))
				list += row.Text + "|" + row.SubItems[1].Text + "|" + row.SubItems[2].Text + "|" + row.SubItems[3].Text + "\n";
			return list;
		}

		static void Select(Form form, int row)
		{
			Rows(form)[row].Selected = true;
		}

		[Fact]
		public void ItemsOfEachKindAreListedAndDrawn()
		{
			string image = NewImage();
			try
			{
				// Disposing the form at the end of the using block closes it before the next test
				// builds another.
				using (FormTemplateBuilder form = Builder())
				{
					AddOneOfEach(form, image);

					ListView.ListViewItemCollection rows = Rows(form);
					// Rows are listed in the order the items were added: label, log item, image,
					// line, profile.
					Assert.Equal(5, rows.Count);
					PrintLabel label = (PrintLabel)rows[0].Tag;
					Assert.Equal(new object[] { "My dives", new Point(10, 20), 14, FontFamily.GenericSansSerif.Name }, new object[] { label.LabelText, label.Location, label.FontSize, label.Font.Name });
					PrintLogItem item = (PrintLogItem)rows[1].Tag;
					Assert.Equal(new object[] { "log item", "Dive Site", "Dive Site", true, 12 }, new object[] { rows[1].Text, rows[1].SubItems[1].Text, item.LogItem, item.Bold, item.FontSize });
					PrintImage picture = (PrintImage)rows[2].Tag;
					Assert.Equal(new object[] { image, new Point(300, 0), new Size(80, 40) }, new object[] { picture.ImagePath, picture.Location, picture.ImageSize });
					PrintLine line = (PrintLine)rows[3].Tag;
					// Colours are compared as ARGB values, since a Color made from the same ARGB
					// does not equal the named Color.Red.
					Assert.Equal(new object[] { "(0, 200) to (400, 200)", Color.Red.ToArgb(), 5 }, new object[] { rows[3].SubItems[1].Text, line.LineColor.ToArgb(), line.Width });
					// The profile box is widened to its least width of 200 on leaving the field.
					PrintProfile profile = (PrintProfile)rows[4].Tag;
					Assert.Equal(new object[] { new Size(200, 120), 2, true }, new object[] { profile.ImageSize, profile.ProfileLineWidth, profile.ShowBorder });

					// The preview page is 100 pixels an inch, one pixel a page unit.
					int[] bold;
					using (Bitmap page = Page(form))
					{
						// The red of the line and the blue of the picture are read at the page
						// units they were placed at.
						Assert.Equal(Color.Red.ToArgb(), page.GetPixel(200, 200).ToArgb());
						Assert.Equal(Color.Blue.ToArgb(), page.GetPixel(340, 20).ToArgb());
						bold = new int[] { Ink(page, 20), Ink(page, 60) };
					}
					// The bold label and log item take more ink than when drawn regular.
					label.Bold = item.Bold = false;
					// The Bold flags were cleared on the listed objects themselves, with no
					// handler called, so this second page shows that the preview draws from the
					// row Tags.
					using (Bitmap page = Page(form))
						Assert.True(Ink(page, 20) < bold[0] && Ink(page, 60) < bold[1]);
				}
			}
			finally
			{
				File.Delete(Path.Combine(Images, image));
			}
		}

		[Fact]
		public void AListedItemIsEditedInPlaceMovedAndDeleted()
		{
			using (FormTemplateBuilder form = Builder())
			{
				// Three lines start at x 1, 2 and 3, so the x column names each row.
				AddLine(form, 1, 1, 9, 1, Color.Black);
				AddLine(form, 2, 2, 9, 2, Color.Black);
				AddLine(form, 3, 3, 9, 3, Color.Black);

				Select(form, 1);
				// Editing loads the selected row into the line tab and renames Add to Edit.
				Call(form, "editToolStripMenuItem_Click");
				Assert.Equal(new object[] { "2", "Edit" }, new object[] { C(form, "textBoxLineFromX").Text, C(form, "buttonLineAdd").Text });
				Type(form, "textBoxLineFromX", "50");
				// Edit replaces the row in place: the middle row now starts at 50, and the others
				// are unchanged.
				Call(form, "buttonLineAdd_Click");
				Assert.Equal("line|(1, 1) to (9, 1)|1|1\nline|(50, 2) to (9, 2)|50|2\nline|(3, 3) to (9, 3)|3|3\n", List(form));

				Select(form, 1);
				// Up moves the middle row to the top, giving 50, 1, 3.
				Call(form, "buttonUp_Click");
				Assert.Equal("50,1,3", Rows(form)[0].SubItems[2].Text + "," + Rows(form)[1].SubItems[2].Text + "," + Rows(form)[2].SubItems[2].Text);
				Select(form, 0);
				// Up on the top row changes nothing. The two Downs then move the same row twice,
				// giving 1, 50, 3 and then 1, 3, 50, so the selection follows the moved row.
				Call(form, "buttonUp_Click");
				Call(form, "buttonDown_Click");
				Call(form, "buttonDown_Click");
				Assert.Equal("1,3,50", Rows(form)[0].SubItems[2].Text + "," + Rows(form)[1].SubItems[2].Text + "," + Rows(form)[2].SubItems[2].Text);
				Select(form, 2);
				// Down on the bottom row changes nothing.
				Call(form, "buttonDown_Click");
				Assert.Equal("50", Rows(form)[2].SubItems[2].Text);

				Select(form, 1);
				// Deleting the middle row, the one starting at 3, leaves 1 and 50.
				Call(form, "deleteToolStripMenuItem_Click");
				Assert.Equal("1,50", Rows(form)[0].SubItems[2].Text + "," + Rows(form)[1].SubItems[2].Text);

				// A profile edited in its line colour alone.
				Type(form, "textBoxProfileLocationX", "0", "textBoxProfileLocationY", "300", "textBoxProfileSizeX", "200", "textBoxProfileSizeY", "100");
				((ComboBox)C(form, "comboBoxProfileLineWidth")).Text = "2";
				// The profile goes in as the third row, index 2, after the two lines left.
				Call(form, "buttonProfileAdd_Click");
				Select(form, 2);
				Call(form, "editToolStripMenuItem_Click");
				((ColorDialog)Field(form, "colorDialog1")).Color = Color.Red;
				Dialogs.Answer(() => Call(form, "panelProfileLineColour_MouseClick"), "OK");
				Call(form, "buttonProfileAdd_Click");
				// Edited with only its colour changed, the row keeps its place and takes the new
				// colour.
				Assert.Equal(Color.Red.ToArgb(), ((PrintProfile)Rows(form)[2].Tag).ProfileLineColour.ToArgb());
			}
		}

		[Fact]
		public void OrientationAndZoomReachThePreview()
		{
			using (FormTemplateBuilder form = Builder())
			{
				// Mono's preview draws a landscape page upright, so the page settings are what tell.
				PageSettings settings = ((PrintDocument)Field(form, "printDocument1")).DefaultPageSettings;
				((RadioButton)C(form, "radioButtonOrientationLandscape")).PerformClick();
				// The settings object was read once before the clicks; each radio click changes
				// its Landscape flag in place.
				Assert.True(settings.Landscape);
				((RadioButton)C(form, "radioButtonOrientationPortrait")).PerformClick();
				Assert.False(settings.Landscape);

				PrintPreviewControl preview = (PrintPreviewControl)C(form, "printPreviewControl2");
				Call(form, "toolStripMenuItemZoom25_Click");
				Assert.Equal(0.25, preview.Zoom);
				// Refresh redraws at the zoom already chosen.
				Call(form, "refreshToolStripMenuItem_Click");
				Assert.Equal(0.25, preview.Zoom);
				Call(form, "toolStripMenuItemZoom200_Click");
				Assert.Equal(2.0, preview.Zoom);
			}
		}

		[Fact]
		public void ASavedTemplateOpensAfterNewWithEveryItem()
		{
			string image = NewImage();
			// A temp folder of its own holds both the saved file and its second copy.
			string file = Path.Combine(NewFolder(), "template.xml");
			// The second copy is "template-again.xml", in the same folder.
			string again = file.Replace(".xml", "-again.xml");
			try
			{
				using (FormTemplateBuilder form = Builder())
				{
					AddOneOfEach(form, image);
					((RadioButton)C(form, "radioButtonOrientationLandscape")).PerformClick();
					// The rows before saving, to compare with what later opens.
					string list = List(form);
					WithFile(form, "saveToolStripMenuItem_Click", "saveFileDialog1", file, "Save");
					// Yes to saving, then a cancelled save dialog, cancels the open.
					WithFile(form, "openToolStripMenuItem_Click", "openFileDialog1", file, "Yes", "Open", "Cancel");
					// The open was cancelled, so the rows are untouched.
					Assert.Equal(list, List(form));

					List<Form> asked = Dialogs.Answer(() => Call(form, "newToolStripMenuItem_Click"), "No");
					// The question's form is a type declared inside MessageBox, which shows that
					// New asked before clearing.
					Assert.Equal(typeof(MessageBox), asked[0].GetType().DeclaringType);
					Assert.Equal(0, Rows(form).Count);
					((RadioButton)C(form, "radioButtonOrientationPortrait")).PerformClick();

					// Portrait was set just before, so landscape after this open can only come
					// from the file.
					WithFile(form, "openToolStripMenuItem_Click", "openFileDialog1", file, "Open");
					// Rows read from a file are typed "logitem", new ones "log item".
					Assert.Equal(list.Replace("log item|", "logitem|"), List(form));
					Assert.True(((RadioButton)C(form, "radioButtonOrientationLandscape")).Checked);
					WithFile(form, "saveToolStripMenuItem_Click", "saveFileDialog1", again, "Save");
					// A second save of the opened template gives the same text, so nothing is lost
					// or added on the round trip.
					Assert.Equal(File.ReadAllText(file), File.ReadAllText(again));
					WithFile(form, "openToolStripMenuItem_Click", "openFileDialog1", file, "Cancel");
					// Cancel in the open dialog leaves the opened rows in place.
					Assert.Equal(list.Replace("log item|", "logitem|"), List(form));
				}
			}
			finally
			{
				File.Delete(Path.Combine(Images, image));
				Directory.Delete(Path.GetDirectoryName(file), true);
			}
		}

		[Fact]
		public void NewSavesAChangedTemplateWhenAsked()
		{
			string file = Path.Combine(NewFolder(), "template.xml");
			try
			{
				using (FormTemplateBuilder form = Builder())
				{
					// A changed template: one green line from (0, 10) to (100, 10).
					AddLine(form, 0, 10, 100, 10, Color.Green);
					// Yes to saving, then Cancel in the save dialog, cancels the New, so the line
					// stays.
					WithFile(form, "newToolStripMenuItem_Click", "saveFileDialog1", file, "Yes", "Cancel");
					Assert.Single(Rows(form));
					// Yes and then Save write the file and clear the template.
					WithFile(form, "newToolStripMenuItem_Click", "saveFileDialog1", file, "Yes", "Save");
					Assert.Equal(0, Rows(form).Count);
					// The saved line's start x is written as a startx element.
					Assert.Contains("<startx>0</startx>", File.ReadAllText(file));

					// Called with no dialog answered, so a template unchanged since the last New
					// is expected to clear without a question.
					Call(form, "newToolStripMenuItem_Click");
					Assert.Equal(0, Rows(form).Count);
				}
			}
			finally
			{
				Directory.Delete(Path.GetDirectoryName(file), true);
			}
		}

		[Fact]
		public void TheSplashScreenShowsAtStartAndHelpAboutShowsTheAboutBox()
		{
			bool splash;
			using (FormTemplateBuilder form = Builder(out splash))
			{
				// The out flag shows the splash was seen open and then closed before the form was
				// shown.
				Assert.True(splash);

				List<Form> shown = Dialogs.Answer(() => Call(form, "aboutToolStripMenuItem_Click"), "OK");
				// The first form shown by About is a FormAboutBox, and OK closes it.
				Assert.Equal(typeof(FormAboutBox), shown[0].GetType());
			}
		}

		/// <summary>A TemplatePrint whose page is kept as a picture instead of going to the printer.</summary>
		class PreviewTemplatePrint : TemplatePrint
		{
			/// <summary>
			/// printDocument is TemplatePrint's own field; swapping its controller here makes
			/// PrintDive draw into a picture.
			/// </summary>
			public PreviewTemplatePrint() { printDocument.PrintController = new PreviewPrintController(); }
			public Image Page { get { return ((PreviewPrintController)printDocument.PrintController).GetPreviewPageInfo()[0].Image; } }
		}

		[Fact]
		public void ATemplateSavedInTheTemplatesFolderPrintsThroughTheDiveLog()
		{
			// An insert into Dives_tab gives dive 1 of diver 1 for PrintDive to read.
			TestData.NewDataFolder();
			TestData.Log("INSERT INTO Dives_tab (Id, DiverId, DiveNo, Site, Unit) VALUES (1, 1, 1, 'Blue Hole', 'metric');");
			string image = NewImage();
			string name = "tb-" + Guid.NewGuid().ToString("N") + ".xml";
			// The template goes in the parent of the images folder, where LoadTemplates lists it
			// by file name.
			string file = Path.Combine(Path.GetDirectoryName(Images), name);
			try
			{
				using (FormTemplateBuilder form = Builder())
				{
					AddOneOfEach(form, image);
					WithFile(form, "saveToolStripMenuItem_Click", "saveFileDialog1", file, "Save");
				}
				Assert.Contains(name, TemplatePrint.LoadTemplates());
				Diver diver = new Diver(1);
				// The diver's settings name the template, so PrintDive prints with it.
				diver.DiverSettings.SelectedPrintTemplate = name;
				PreviewTemplatePrint print = new PreviewTemplatePrint();
				print.PrintDive(new Dive(1), diver);
				int bold;
				using (Bitmap page = new Bitmap(print.Page))
				{
					// The printed page's pixel size is scaled to 827 by 1169 page units, so the
					// red and blue are read at the same page units as in the builder's preview.
					Assert.Equal(Color.Red.ToArgb(), page.GetPixel(200 * page.Width / 827, 200 * page.Height / 1169).ToArgb());
					Assert.Equal(Color.Blue.ToArgb(), page.GetPixel(340 * page.Width / 827, 20 * page.Height / 1169).ToArgb());
					bold = Ink(page, 20);
				}
				// The bold label takes more ink than when printed regular.
				File.WriteAllText(file, File.ReadAllText(file).Replace("True</bold>", "False</bold>"));
				// Every "True</bold>" in the file was turned into "False</bold>", so the label and
				// log item print regular; a new print object brings a fresh preview controller and
				// reads the changed file.
				print = new PreviewTemplatePrint();
				print.PrintDive(new Dive(1), diver);
				using (Bitmap page = new Bitmap(print.Page))
					Assert.True(Ink(page, 20) < bold);
			}
			finally
			{
				File.Delete(Path.Combine(Images, image));
				File.Delete(file);
			}
		}

		[Fact]
		public void AddMakesNoItemUntilAFieldChangesNorWithAnUnreadableNumberOrNoFontOrSize()
		{
			using (FormTemplateBuilder form = Builder())
			{
				// Add before any field has changed makes nothing.
				Call(form, "buttonLineAdd_Click");
				Type(form, "textBoxLineFromX", "ten", "textBoxLineFromY", "1", "textBoxLineToX", "9", "textBoxLineToY", "1");
				// "ten" was cleared on leaving its box, so the next Add has an empty start x and
				// makes nothing.
				Assert.Equal("", C(form, "textBoxLineFromX").Text);
				Call(form, "buttonLineAdd_Click");

				Type(form, "textBoxLabelText", "No font", "textBoxLabelLocationX", "1", "textBoxLabelLocationY", "1");
				((ComboBox)C(form, "comboBoxLabelFontSize")).Text = "10";
				// The label has text, place and size but no font chosen.
				Call(form, "buttonLabelAdd_Click");

				// A font but no size (no line width for a profile).
				Type(form, "textBoxLabelText", "No size", "textBoxLabelLocationX", "1", "textBoxLabelLocationY", "1");
				((CG.FontCombo.CGFontCombo)Field(form, "m_fontCombo")).SelectedFontFamily = FontFamily.GenericSansSerif;
				((ComboBox)C(form, "comboBoxLabelFontSize")).SelectedIndex = -1;
				Call(form, "buttonLabelAdd_Click");
				Type(form, "textBoxLogItemLocationX", "1", "textBoxLogItemLocationY", "1");
				((CG.FontCombo.CGFontCombo)Field(form, "m_fontComboLog")).SelectedFontFamily = FontFamily.GenericSerif;
				// The log item has a font and a place but no size.
				Call(form, "buttonLogItemAdd_Click");
				Type(form, "textBoxProfileLocationX", "1", "textBoxProfileLocationY", "1", "textBoxProfileSizeX", "200", "textBoxProfileSizeY", "100");
				// The profile has a place and a size but no line width.
				Call(form, "buttonProfileAdd_Click");
				// None of the six Adds made a row.
				Assert.Equal(0, Rows(form).Count);
			}
		}

		[Fact]
		public void LeavingATabWithAnUnaddedItemAddsItWhenAsked()
		{
			using (FormTemplateBuilder form = Builder())
			{
				TabControl tabs = (TabControl)C(form, "tabControlPrintItems");
				tabs.SelectedTab = (TabPage)C(form, "tabPageLogItem");
				((ComboBox)C(form, "comboBoxLogItem")).Text = "Buddy";
				Type(form, "textBoxLogItemLocationX", "5", "textBoxLogItemLocationY", "6");
				((CG.FontCombo.CGFontCombo)Field(form, "m_fontComboLog")).SelectedFontFamily = FontFamily.GenericSerif;
				((ComboBox)C(form, "comboBoxLogItemFontSize")).Text = "12";
				// Leaving the tab with the log item unadded asks, and Yes adds it before the line
				// tab shows.
				Dialogs.Answer(() => tabs.SelectedTab = (TabPage)C(form, "tabPageLine"), "Yes");

				Type(form, "textBoxLineFromX", "1", "textBoxLineFromY", "2", "textBoxLineToX", "3", "textBoxLineToY", "4");
				// The same happens for the line, on leaving for the label tab.
				Dialogs.Answer(() => tabs.SelectedTab = (TabPage)C(form, "tabPageLabel"), "Yes");

				Assert.Equal("log item|Buddy|5|6\nline|(1, 2) to (3, 4)|1|2\n", List(form));

				// Cancel, when loading a listed item of another kind would leave the tab, keeps the tab and its edits.
				Type(form, "textBoxLabelText", "Kept", "textBoxLabelLocationX", "7", "textBoxLabelLocationY", "8");
				Select(form, 1);
				// Editing the line row would switch to the line tab; Cancel keeps the label tab
				// with "Kept" at (7, 8) still typed.
				Dialogs.Answer(() => Call(form, "editToolStripMenuItem_Click"), "Cancel");
				((CG.FontCombo.CGFontCombo)Field(form, "m_fontCombo")).SelectedFontFamily = FontFamily.GenericSansSerif;
				((ComboBox)C(form, "comboBoxLabelFontSize")).Text = "10";
				// Only a font and size are added to the kept fields before Add.
				Call(form, "buttonLabelAdd_Click");
				Assert.Equal("log item|Buddy|5|6\nline|(1, 2) to (3, 4)|1|2\nlabel|Kept|7|8\n", List(form));
			}
		}

		[Fact]
		public void OpenPassesOverCommentsAndTakesAnUnknownFontAsSerifAndAnyOrientationButPortraitAsLandscape()
		{
			string file = Path.Combine(NewFolder(), "template.xml");
			// The file has a comment node inside the root, a landscape page and a label whose font
			// name the open is expected not to find.
			File.WriteAllText(file, "<root><!-- made by hand --><page><orientation>Landscape</orientation></page>" +
				"<label><font>No Such Font</font><color>-16777216</color><size>10</size><text>Site</text><bold>False</bold><italic>True</italic><x>50</x><y>100</y></label></root>");
			try
			{
				using (FormTemplateBuilder form = Builder())
				{
					WithFile(form, "openToolStripMenuItem_Click", "openFileDialog1", file, "Open");
					PrintLabel label = (PrintLabel)Rows(form)[0].Tag;
					// The unknown font is taken as the generic serif family, and italic is read as
					// written.
					Assert.Equal(new object[] { FontFamily.GenericSerif.Name, true }, new object[] { label.Font.Name, label.Italic });
					// The "Landscape" orientation in the file selects the landscape button.
					Assert.True(((RadioButton)C(form, "radioButtonOrientationLandscape")).Checked);
				}
			}
			finally
			{
				Directory.Delete(Path.GetDirectoryName(file), true);
			}
		}
	}
}
