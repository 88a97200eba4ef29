using System;
using System.Collections;
using System.Globalization;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// One country of formLocation's country list. ToString gives the name that a location
	/// stores, so the combo selects a stored country by its text.
	/// </summary>
	public class Country
	{
		private string m_Name;

		public Country(string name)
		{
			m_Name = name;
		}

		public override string ToString()
		{
			return m_Name;
		}
	}

	/// <summary>
	/// The countries known to .NET's own region data, each once, in name order. Read on first
	/// use.
	/// </summary>
	public class Countries
	{
		private static ArrayList countries;

		private static ArrayList List
		{
			get
			{
				if (countries == null)
				{
					ArrayList names = new ArrayList();
					foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
					{
						string name = new RegionInfo(culture.Name).EnglishName;
						if (!names.Contains(name))
							names.Add(name);
					}
					names.Sort();
					countries = new ArrayList();
					foreach (string name in names)
						countries.Add(new Country(name));
				}
				return countries;
			}
		}

		public static int Count
		{
			get { return List.Count; }
		}

		public static Country GetCountry(int i)
		{
			return (Country)List[i];
		}
	}
}
