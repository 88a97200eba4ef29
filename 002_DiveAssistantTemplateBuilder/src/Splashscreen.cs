namespace DiveAssistant.TemplateBuilder
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The start-up screen: the program's name and version in a borderless window in the middle
    /// of the screen, which closes itself after three seconds.
    /// </summary>
    public class Splashscreen : Form
    {
        private Timer m_Timer = new Timer();

        public Splashscreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.SteelBlue;
            ClientSize = new Size(360, 140);

            Label title = new Label();
            title.Text = Application.ProductName + Environment.NewLine + "Version " + Application.ProductVersion;
            title.Font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold);
            title.ForeColor = Color.White;
            title.TextAlign = ContentAlignment.MiddleCenter;
            title.Dock = DockStyle.Fill;
            Controls.Add(title);

            m_Timer.Interval = 3000;
            m_Timer.Tick += new EventHandler(m_Timer_Tick);
            m_Timer.Start();
        }

        private void m_Timer_Tick(object sender, EventArgs e)
        {
            m_Timer.Stop();
            Close();
        }
    }
}
