namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// A column heading of a repetitive dive table: its position and its text.
	/// </summary>
	public class RepetitiveDiveColumn
	{
		public string Pos;
		public string Value;
	}

	/// <summary>
	/// A row heading of a repetitive dive table: its position and its text.
	/// </summary>
	public class RepetitiveDiveRow
	{
		public string Pos;
		public string Value;
	}

	/// <summary>
	/// One entry of a repetitive dive table, at the row and column positions it names.
	/// </summary>
	public class RepetitiveDiveItem
	{
		public int Row;
		public int Column;
		public string Depth;
		public string PressureGroup;
		public string Time;
	}
}
