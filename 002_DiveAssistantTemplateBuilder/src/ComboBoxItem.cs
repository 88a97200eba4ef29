namespace DiveAssistant.TemplateBuilder
{
    /// <summary>
    /// One entry of the log item list: the name stored in the template, which the combo box shows
    /// through ToString, and the help text shown under the list.
    /// </summary>
    public class ComboBoxItem
    {
        private string m_Name;
        private string m_Description;

        public ComboBoxItem(string name, string description)
        {
            m_Name = name;
            m_Description = description;
        }

        public string Description
        {
            get { return m_Description; }
        }

        public override string ToString()
        {
            return m_Name;
        }
    }
}
