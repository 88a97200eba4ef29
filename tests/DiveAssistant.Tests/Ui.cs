using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Selmerix.DiveAssistant;

namespace DiveAssistant.Tests
{
	/// <summary>
	/// Drives the windows as a user does: menu items, buttons, and the answer to the next modal
	/// dialog (a message box or the file dialog) that a click opens.
	/// </summary>
	public static class Ui
	{
		/// <summary>
		/// Shows a main window, runs the test on it and closes it, so that its windows' Closed
		/// handlers run even when the test fails. A window still open that asks to save is
		/// answered No.
		/// </summary>
		public static void Run(Action<formMain> test)
		{
			using (formMain main = new formMain())
			{
				main.Show();
				try
				{
					test(main);
				}
				finally
				{
					Dialogs.Answer(main.Close, "No");
				}
			}
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		public static void Click(Control parent, string name)
		{
			Find<Button>(parent, name).PerformClick();
		}

		public static void Menu(formMain main, string text)
		{
			main.Menu.MenuItems.Cast<MenuItem>().SelectMany(m => m.MenuItems.Cast<MenuItem>()).Single(m => m.Text == text).PerformClick();
		}

		public static T Child<T>(formMain main) where T : Form
		{
			return main.MdiChildren.OfType<T>().Last();
		}

		/// <summary>Opens the entry form for a new dive with the dive log's New.</summary>
		public static frmDiveLogEntry NewDive(formMain main)
		{
			Menu(main, "&Dive Log");
			Click(Child<formDiveLogs>(main), "buttonNew");
			return Child<frmDiveLogEntry>(main);
		}

		/// <summary>Raises a control's event as Windows Forms does, e.g. Raise(box, "OnLeave", EventArgs.Empty).</summary>
		public static void Raise(Control control, string method, EventArgs e)
		{
			control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { e.GetType() }, null).Invoke(control, new object[] { e });
		}

		/// <summary>
		/// Runs step, answering the file dialog it opens by typing fileName into the dialog's
		/// focused box and pressing its button captioned button.
		/// </summary>
		public static void AnswerWithFile(Action step, string button, string fileName)
		{
			Func<Form, Action> press = Dialogs.Press(button);
			Dialogs.Answer(step, dialog =>
			{
				ComboBox box = dialog.Controls.OfType<ComboBox>().SingleOrDefault(c => c.Focused);
				Action click = press(dialog);
				if (box == null || click == null)
					return null;
				return () => { box.Text = fileName; click(); };
			});
		}
	}
}
