/*
 * Small tool window with four caption and value rows. LoadStatistics fills the rows from
 * formMain.dives each time it is called, and formMain calls it once its Load has created the pane.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// The main window's statistics pane: the four figures the dive log window shows, from
	/// formMain.dives.
	/// </summary>
	public class formStatistics : Form
	{
		private Label labelTotalDives = new Label();
		private Label labelLastDive = new Label();
		private Label labelTotalTime = new Label();
		private Label labelAvgTime = new Label();

		public formStatistics()
		{
			Text = "Statistics";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ControlBox = false;
			ClientSize = new Size(260, 96);
			AddRow("Total Dives", labelTotalDives, 8);
			AddRow("Last Dive", labelLastDive, 30);
			AddRow("Total Dive Time", labelTotalTime, 52);
			AddRow("Avg Dive Time", labelAvgTime, 74);
		}

		/// <summary>
		/// The caption goes at x 8 and the value at x 112 on the same top. The constructor spaces
		/// the rows 22 pixels apart.
		/// </summary>
		private void AddRow(string caption, Label value, int top)
		{
			Label label = new Label();
			label.Text = caption;
			label.Location = new Point(8, top);
			label.Size = new Size(100, 16);
			value.Location = new Point(112, top);
			value.Size = new Size(140, 16);
			value.Name = caption;
			Controls.Add(label);
			Controls.Add(value);
		}

		public void LoadStatistics()
		{
			int totaldivetime = formMain.dives.totalDiveTime();
			int totaldives = formMain.dives.TotalDives;

			labelTotalDives.Text = totaldives.ToString();
			// This shows the highest dive number, which can differ from the count of dives shown
			// above it.
			labelLastDive.Text = formMain.dives.MaxDiveNo.ToString();
			// The total is split as minutes, so 135 shows as "2 hrs 15 mins".
			labelTotalTime.Text = totaldivetime / 60 + " hrs " + totaldivetime % 60 + " mins";
			// This guards the division by zero. With dives, 135 minutes over 2 dives gives 67 by
			// integer division, shown as "1 hrs 7 mins".
			if (totaldives != 0)
				labelAvgTime.Text = totaldivetime / totaldives / 60 + " hrs " + totaldivetime / totaldives % 60 + " mins";
			else
				labelAvgTime.Text = "0";
		}
	}
}
