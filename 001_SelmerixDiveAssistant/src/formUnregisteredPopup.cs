/*
 * Fixed-size dialog with one message and one OK button. Clicking OK or pressing Enter, through
 * AcceptButton, closes a modal showing with DialogResult.OK, and no other result is offered by a
 * button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// Shown by the dive log when the free edition's limit of dives is reached.
	/// </summary>
	public class formUnregisteredPopup : Form
	{
		public formUnregisteredPopup()
		{
			Label labelMessage = new Label();
			labelMessage.Text = "This unregistered copy of Dive Assistant logs a limited number of dives. " +
				"Please register to log more dives.";
			labelMessage.Location = new Point(8, 8);
			labelMessage.Size = new Size(264, 48);
			Button buttonOK = new Button();
			buttonOK.Text = "&OK";
			buttonOK.Location = new Point(104, 64);
			// Setting DialogResult on the button is what closes the form, so no click handler is
			// needed.
			buttonOK.DialogResult = DialogResult.OK;

			Text = "Unregistered";
			ClientSize = new Size(280, 96);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			AcceptButton = buttonOK;
			Controls.AddRange(new Control[] { labelMessage, buttonOK });
		}
	}
}
