/*
 * Builds the About dialog entirely in code. The constructor sets a fixed, centred dialog frame,
 * then adds a label with the product name, version, company and description, and an OK button that
 * closes it.
 */
namespace DiveAssistant.TemplateBuilder
{
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Help > About: the product, version, company and description from the program's assembly
    /// attributes, and an OK button.
    /// </summary>
    public class FormAboutBox : Form
    {
        public FormAboutBox()
        {
            Text = "About " + Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 150);

            // With no AssemblyDescriptionAttribute the array is empty, and the description line is
            // left blank instead of indexing past the end.
            object[] description = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            Label text = new Label();
            text.Location = new Point(12, 12);
            text.Size = new Size(316, 90);
            text.Text = Application.ProductName + Environment.NewLine + "Version " + Application.ProductVersion + Environment.NewLine +
                Application.CompanyName + Environment.NewLine + Environment.NewLine +
                (description.Length > 0 ? ((AssemblyDescriptionAttribute)description[0]).Description : "");
            Controls.Add(text);

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(253, 115);
            Controls.Add(ok);
            AcceptButton = ok;
            // OK serves as both the accept and cancel button, so Enter and Esc both close the
            // dialog with DialogResult.OK.
            CancelButton = ok;
        }
    }
}
