// Stand-in for CG.FontCombo.CGFontCombo, an outside font picker that can't be had here: a drop-down
// list of the installed font families (FontFamily.Families), with the members the template
// builder calls.
using System.Drawing;
using System.Windows.Forms;

namespace CG.FontCombo
{
	/// <summary>
	/// Lists every installed font family by name; nothing is selected at first.
	/// </summary>
	public class CGFontCombo : ComboBox
	{
		private FontFamily[] m_Families = FontFamily.Families;

		public CGFontCombo()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (FontFamily family in m_Families)
				Items.Add(family.Name);
		}

		/// <summary>
		/// The chosen family, or null when none is chosen. Setting a family selects the entry of
		/// that name; setting null (or a family not listed) clears the choice.
		/// </summary>
		public FontFamily SelectedFontFamily
		{
			get { return SelectedIndex == -1 ? null : m_Families[SelectedIndex]; }
			set { SelectedIndex = value == null ? -1 : FindStringExact(value.Name); }
		}
	}
}
