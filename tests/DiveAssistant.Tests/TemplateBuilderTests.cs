using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DiveAssistant.TemplateBuilder;
using Selmerix.DiveAssistant.Printing;
using Xunit;

namespace DiveAssistant.Tests
{
	public class TemplateBuilderTests
	{
		static readonly string Images = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/Selmerix/Dive Assistant/templates/images";

		/// <summary>The builder shown, as at start; its images folder made if missing.</summary>
		static FormTemplateBuilder Builder()
		{
			Directory.CreateDirectory(Images);
			FormTemplateBuilder form = new FormTemplateBuilder();
			form.Show();
			return form;
		}

		static object Field(Form form, string name)
		{
			return typeof(FormTemplateBuilder).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		static Control C(Form form, string name)
		{
			return (Control)Field(form, name);
		}

		static ListView.ListViewItemCollection Rows(Form form)
		{
			return ((ListView)Field(form, "listViewPrintItems")).Items;
		}

		/// <summary>Calls one of the form's event handlers, as its control would.</summary>
		static void Call(Form form, string handler)
		{
			MethodInfo m = typeof(FormTemplateBuilder).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
			Type args = m.GetParameters()[1].ParameterType;
			m.Invoke(form, new object[] { null, args == typeof(MouseEventArgs) ? new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) : EventArgs.Empty });
		}

		/// <summary>Types into each named text box and leaves it, as the user does.</summary>
		static void Type(Form form, params string[] boxAndText)
		{
			for (int i = 0; i < boxAndText.Length; i += 2)
			{
				C(form, boxAndText[i]).Text = boxAndText[i + 1];
				Call(form, boxAndText[i] + "_Leave");
			}
		}

		/// <summary>
		/// Answers the next modal window that has a button with the given text: types fileName
		/// into it first if it is a file dialog (whose fields are Mono's own), then presses the
		/// button. Returns a list that then holds the window's type.
		/// </summary>
		static ArrayList Answer(string button, string fileName)
		{
			ArrayList seen = new ArrayList();
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form f in new ArrayList(Application.OpenForms))
				{
					Button b = FindButton(f, button);
					if (!f.Modal || b == null)
						continue;
					timer.Stop();
					FieldInfo owner = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
					FileDialog dialog = owner == null ? null : owner.GetValue(f) as FileDialog;
					seen.Add(dialog == null ? f.GetType() : dialog.GetType());
					if (dialog != null)
						((Control)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = fileName;
					b.PerformClick();
					return;
				}
			};
			timer.Start();
			return seen;
		}

		static Button FindButton(Control parent, string text)
		{
			foreach (Control c in parent.Controls)
			{
				Button b = c is Button && c.Text.Replace("&", "") == text ? (Button)c : FindButton(c, text);
				if (b != null)
					return b;
			}
			return null;
		}

		/// <summary>The page as the preview draws it.</summary>
		static Bitmap Page(Form form)
		{
			PrintDocument doc = (PrintDocument)Field(form, "printDocument1");
			PreviewPrintController preview = new PreviewPrintController();
			doc.PrintController = preview;
			doc.Print();
			return (Bitmap)preview.GetPreviewPageInfo()[0].Image;
		}

		static void AddLine(Form form, int x1, int y1, int x2, int y2, Color colour)
		{
			Call(form, "buttonLineCancel_Click");
			Type(form, "textBoxLineFromX", x1.ToString(), "textBoxLineFromY", y1.ToString(), "textBoxLineToX", x2.ToString(), "textBoxLineToY", y2.ToString());
			((ColorDialog)Field(form, "colorDialog1")).Color = colour;
			Answer("OK", null);
			Call(form, "panel1_MouseClick");
			((ComboBox)C(form, "comboBoxLineWidth")).SelectedIndex = 4;
			Call(form, "buttonLineAdd_Click");
		}

		[Fact]
		public void ItemsOfEachKindAreListedAndDrawn()
		{
			string image = "tb-" + Guid.NewGuid().ToString("N") + ".png";
			Directory.CreateDirectory(Images);
			using (Bitmap blue = new Bitmap(40, 20))
			{
				using (Graphics g = Graphics.FromImage(blue))
					g.Clear(Color.Blue);
				blue.Save(Path.Combine(Images, image), System.Drawing.Imaging.ImageFormat.Png);
			}
			try
			{
				using (FormTemplateBuilder form = Builder())
				{
					Type(form, "textBoxLabelText", "My dives", "textBoxLabelLocationX", "10", "textBoxLabelLocationY", "20");
					((CG.FontCombo.CGFontCombo)Field(form, "m_fontCombo")).SelectedFontFamily = FontFamily.GenericSansSerif;
					((ComboBox)C(form, "comboBoxLabelFontSize")).Text = "14";
					Call(form, "buttonLabelAdd_Click");

					((ComboBox)C(form, "comboBoxLogItem")).Text = "Dive Site";
					Type(form, "textBoxLogItemLocationX", "10", "textBoxLogItemLocationY", "60");
					((CG.FontCombo.CGFontCombo)Field(form, "m_fontComboLog")).SelectedFontFamily = FontFamily.GenericSerif;
					((ComboBox)C(form, "comboBoxLogItemFontSize")).Text = "12";
					((CheckBox)C(form, "checkBoxLogItemFontBold")).Checked = true;
					Call(form, "buttonLogItemAdd_Click");

					Call(form, "buttonImageReload_Click");
					((ComboBox)C(form, "comboBoxImageList")).Text = image;
					Assert.Equal("40", C(form, "textBoxImageSizeX").Text);
					Type(form, "textBoxImageLocationX", "300", "textBoxImageLocationY", "0", "textBoxImageSizeX", "80", "textBoxImageSizeY", "40");
					Call(form, "buttonImageAdd_Click");

					AddLine(form, 0, 200, 400, 200, Color.Red);

					Type(form, "textBoxProfileLocationX", "0", "textBoxProfileLocationY", "300", "textBoxProfileSizeX", "150", "textBoxProfileSizeY", "120");
					((ComboBox)C(form, "comboBoxProfileLineWidth")).Text = "2";
					Call(form, "buttonProfileAdd_Click");

					ListView.ListViewItemCollection rows = Rows(form);
					Assert.Equal(5, rows.Count);
					PrintLabel label = (PrintLabel)rows[0].Tag;
					Assert.Equal(new object[] { "My dives", new Point(10, 20), 14, FontFamily.GenericSansSerif.Name }, new object[] { label.LabelText, label.Location, label.FontSize, label.Font.Name });
					PrintLogItem item = (PrintLogItem)rows[1].Tag;
					Assert.Equal(new object[] { "log item", "Dive Site", "Dive Site", true, 12 }, new object[] { rows[1].Text, rows[1].SubItems[1].Text, item.LogItem, item.Bold, item.FontSize });
					PrintImage picture = (PrintImage)rows[2].Tag;
					Assert.Equal(new object[] { image, new Point(300, 0), new Size(80, 40) }, new object[] { picture.ImagePath, picture.Location, picture.ImageSize });
					PrintLine line = (PrintLine)rows[3].Tag;
					Assert.Equal(new object[] { "(0, 200) to (400, 200)", Color.Red.ToArgb(), 5 }, new object[] { rows[3].SubItems[1].Text, line.LineColor.ToArgb(), line.Width });
					PrintProfile profile = (PrintProfile)rows[4].Tag;
					Assert.Equal(new object[] { new Size(200, 120), 2, true }, new object[] { profile.ImageSize, profile.ProfileLineWidth, profile.ShowBorder });

					// The preview page is 100 pixels an inch, one pixel a page unit.
					using (Bitmap page = Page(form))
					{
						Assert.Equal(Color.Red.ToArgb(), page.GetPixel(200, 200).ToArgb());
						Assert.Equal(Color.Blue.ToArgb(), page.GetPixel(340, 20).ToArgb());
					}
				}
			}
			finally
			{
				File.Delete(Path.Combine(Images, image));
			}
		}
	}
}
