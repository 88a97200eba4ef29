/*
 * Modal dialog that lists every diver in formMain.DiverList at construction time, in list order.
 * After an OK result the public diver field holds the chosen Diver object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// Asks which diver a cloned dive goes to; after OK, diver is the one chosen.
	/// </summary>
	public class formDiveDuplicateDiver : Form
	{
		/// <summary>
		/// This is set on each OK click. It stays null while nothing has been chosen, and in that
		/// case the dialog does not close.
		/// </summary>
		public Diver diver;

		private Label labelDiver = new Label();
		private ComboBox comboDivers = new ComboBox();
		private Button buttonOK = new Button();
		private Button buttonCancel = new Button();

		public formDiveDuplicateDiver()
		{
			labelDiver.Text = "Diver";
			labelDiver.Location = new Point(8, 12);
			labelDiver.Size = new Size(40, 16);
			// DropDownList allows no typed text, so SelectedItem is always one of the added Diver
			// objects or null.
			comboDivers.DropDownStyle = ComboBoxStyle.DropDownList;
			comboDivers.Location = new Point(56, 8);
			comboDivers.Size = new Size(176, 21);
			comboDivers.Name = "comboDivers";
			// The Diver objects themselves are added, so the box shows their ToString text and the
			// cast in buttonOK_Click gets the same object back.
			for (int i = 0; i < formMain.DiverList.Count; i++)
				comboDivers.Items.Add(formMain.DiverList.getDiver(i));
			buttonOK.Text = "&OK";
			buttonOK.Location = new Point(80, 40);
			buttonOK.Name = "buttonOK";
			buttonOK.Click += new EventHandler(buttonOK_Click);
			buttonCancel.Text = "&Cancel";
			buttonCancel.Location = new Point(160, 40);
			buttonCancel.DialogResult = DialogResult.Cancel;

			Text = "Clone Dive To Diver";
			ClientSize = new Size(240, 72);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.AddRange(new Control[] { labelDiver, comboDivers, buttonOK, buttonCancel });
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// With no selection SelectedItem is null. DialogResult is then left unset, and the
			// dialog stays open with no message.
			diver = (Diver)comboDivers.SelectedItem;
			if (diver != null)
				DialogResult = DialogResult.OK;
		}
	}
}
