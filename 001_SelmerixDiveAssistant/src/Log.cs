using System;
using System.IO;

namespace Selmerix.DiveAssistant
{
	/// <summary>
	/// Appends one line per entry to DiveAssistant.log in the data folder. Never throws.
	/// </summary>
	public class Log
	{
		public static void LogEntry(string message, string className, string methodName)
		{
			try
			{
				File.AppendAllText(Path.Combine(formMain.DataDirectory, "DiveAssistant.log"),
					Connection.DateString(DateTime.Now) + " " + className + "." + methodName + ": " + message + Environment.NewLine);
			}
			catch (Exception)
			{
			}
		}
	}
}
