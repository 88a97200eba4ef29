using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit.Sdk;

namespace DiveAssistant.Tests
{
	/// <summary>
	/// Answers the modal windows that a step of a test opens (message boxes, file and colour
	/// dialogs, the programs' own dialogs) as a user would, each once it is shown and ready,
	/// follow-up questions included, for as long as the step runs. A window still open after
	/// some seconds is closed and the step fails, so that a test waiting on a dialog fails
	/// instead of hanging.
	/// </summary>
	public static class Dialogs
	{
		const int Limit = 15;

		/// <summary>
		/// Runs step, answering each modal window it opens with the first of buttons that the
		/// window has. Returns the windows answered, in turn.
		/// </summary>
		public static List<Form> Answer(Action step, params string[] buttons)
		{
			return Answer(step, Press(buttons));
		}

		/// <summary>Presses the first of buttons that a dialog has, once it can be pressed.</summary>
		public static Func<Form, Action> Press(params string[] buttons)
		{
			return dialog =>
			{
				Button button = buttons.Select(text => Find(dialog, text)).FirstOrDefault(b => b != null);
				return button != null && button.CanSelect ? (Action)button.PerformClick : null;
			};
		}

		/// <summary>
		/// Runs step, answering each modal window it opens with what answer gives for it (null
		/// while the window is not ready for it). Returns the windows answered, in turn.
		/// </summary>
		public static List<Form> Answer(Action step, Func<Form, Action> answer)
		{
			List<Form> answered = new List<Form>();
			Dictionary<Form, DateTime> shown = new Dictionary<Form, DateTime>();
			List<string> faults = new List<string>();
			using (Timer timer = new Timer())
			{
				timer.Interval = 100;
				timer.Tick += delegate
				{
					foreach (Form dialog in Application.OpenForms.Cast<Form>().ToArray())
					{
						// Only this thread's shown windows: the message loop running is theirs.
						if (!dialog.Modal || !dialog.Visible || dialog.IsDisposed || !dialog.IsHandleCreated || dialog.InvokeRequired)
							continue;
						if (!shown.ContainsKey(dialog))
							shown[dialog] = DateTime.Now;
						if (!answered.Contains(dialog))
						{
							Action act = null;
							try
							{
								act = answer(dialog);
							}
							catch (Exception e)
							{
								faults.Add("answering '" + dialog.Text + "': " + e.Message);
								answered.Add(dialog);
								shown[dialog] = DateTime.MinValue;
							}
							if (act != null)
							{
								answered.Add(dialog);
								// Posted, so that the timer is free to answer a question the answer opens.
								dialog.BeginInvoke((MethodInvoker)delegate
								{
									try
									{
										if (!dialog.IsDisposed && dialog.Visible)
											act();
									}
									catch (Exception e)
									{
										faults.Add("answering '" + dialog.Text + "': " + e.Message);
										dialog.DialogResult = DialogResult.Cancel;
									}
								});
								continue;
							}
						}
						if (DateTime.Now - shown[dialog] > TimeSpan.FromSeconds(Limit))
						{
							faults.Add("'" + dialog.Text + "' (" + dialog.GetType().Name + ") was left open and is closed");
							shown[dialog] = DateTime.MaxValue;
							dialog.BeginInvoke((MethodInvoker)delegate { dialog.DialogResult = DialogResult.Cancel; });
						}
					}
				};
				timer.Start();
				try
				{
					step();
				}
				finally
				{
					timer.Stop();
				}
			}
			if (faults.Count > 0)
				throw new XunitException(string.Join("; ", faults));
			return answered;
		}

		/// <summary>The button captioned text (without its access key mark) in parent, at any depth.</summary>
		public static Button Find(Control parent, string text)
		{
			foreach (Control c in parent.Controls)
			{
				Button b = c is Button && c.Text.Replace("&", "") == text ? (Button)c : Find(c, text);
				if (b != null)
					return b;
			}
			return null;
		}
	}
}
