/*
 * Modal dialog that asks for one integer. The caller sets DiveNo before showing the form and reads
 * it back after an OK result. Enter runs the OK check through AcceptButton, while Escape or Cancel
 * close it with DialogResult.Cancel through CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// Asks for the number of the copy that Clone makes; opens with the proposed number, which
	/// the user may change. OK is refused while the text is not a number.
	/// </summary>
	public class formDiveDuplicate : Form
	{
		private Label labelDiveNo = new Label();
		private TextBox textDiveNo = new TextBox();
		private Button buttonOK = new Button();
		private Button buttonCancel = new Button();

		public formDiveDuplicate()
		{
			labelDiveNo.Text = "Dive No";
			labelDiveNo.Location = new Point(8, 12);
			labelDiveNo.Size = new Size(56, 16);
			textDiveNo.Location = new Point(72, 8);
			textDiveNo.Size = new Size(64, 20);
			textDiveNo.Name = "textDiveNo";
			buttonOK.Text = "&OK";
			buttonOK.Location = new Point(8, 40);
			buttonOK.Name = "buttonOK";
			buttonOK.Click += new EventHandler(buttonOK_Click);
			buttonCancel.Text = "&Cancel";
			buttonCancel.Location = new Point(88, 40);
			buttonCancel.DialogResult = DialogResult.Cancel;

			Text = "Clone Dive";
			ClientSize = new Size(172, 72);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.AddRange(new Control[] { labelDiveNo, textDiveNo, buttonOK, buttonCancel });
		}

		/// <summary>
		/// The getter uses int.Parse, so it throws on text that is not an integer. Read it only
		/// after an OK result, which buttonOK_Click grants only once int.TryParse has accepted the
		/// same text, for example "12".
		/// </summary>
		public int DiveNo
		{
			get { return int.Parse(textDiveNo.Text); }
			set { textDiveNo.Text = value.ToString(); }
		}

		/// <summary>
		/// The OK button has no DialogResult of its own, so this handler decides. Setting the
		/// form's DialogResult closes a modal dialog. On bad input the form stays open with focus
		/// back in the box.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			int diveNo;
			if (int.TryParse(textDiveNo.Text, out diveNo))
			{
				DialogResult = DialogResult.OK;
			}
			else
			{
				MessageBox.Show("The dive number must be a number.", "Clone Dive");
				textDiveNo.Focus();
			}
		}
	}
}
