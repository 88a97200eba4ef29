// Stands in for OpenNETCF.Desktop.Communication (RAPI, CERegistry, CERegistryKey), which talks to
// a Windows CE handheld over ActiveSync. Here the handheld is a folder on this machine, named by
// the environment variable DIVEASSISTANT_HANDHELD: a device path such as \sync\pocketpc.xml is
// that file under the folder, and the device registry is the text file registry.txt in it, in
// sections of values:
//
//   [SOFTWARE\Selmerix\Dive Assistant]
//   App Path=\
//   PocketPC Status=2
//
// The device is present while the folder exists.
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace OpenNETCF.Desktop.Communication
{
	public class RAPI
	{
		private bool connected;

		/// <summary>
		/// The folder that plays the handheld, null when the variable is not set.
		/// </summary>
		internal static string DeviceFolder
		{
			get { return Environment.GetEnvironmentVariable("DIVEASSISTANT_HANDHELD"); }
		}

		internal static string LocalPath(string devicePath)
		{
			return Path.Combine(DeviceFolder, devicePath.Replace('\\', '/').TrimStart('/'));
		}

		public bool DevicePresent
		{
			get { return DeviceFolder != null && Directory.Exists(DeviceFolder); }
		}

		public bool Connected
		{
			get { return connected && DevicePresent; }
		}

		public void Connect(bool waitForInit)
		{
			if (!DevicePresent)
				throw new IOException("The handheld is not connected");
			connected = true;
		}

		public void CopyFileFromDevice(string localFile, string remoteFile, bool overwrite)
		{
			File.Copy(LocalPath(remoteFile), localFile.Replace('\\', Path.DirectorySeparatorChar), overwrite);
		}

		public void CopyFileToDevice(string localFile, string remoteFile, bool overwrite)
		{
			File.Copy(localFile.Replace('\\', Path.DirectorySeparatorChar), LocalPath(remoteFile), overwrite);
		}
	}

	public class CERegistry
	{
		public static readonly CERegistryKey LocalMachine = new CERegistryKey("");
	}

	/// <summary>
	/// A key of the handheld's registry file; every read and write goes to the file, which the
	/// handheld changes meanwhile.
	/// </summary>
	public class CERegistryKey
	{
		private string name;

		internal CERegistryKey(string name)
		{
			this.name = name;
		}

		private static string FileName
		{
			get { return Path.Combine(RAPI.DeviceFolder, "registry.txt"); }
		}

		private static ArrayList ReadLines()
		{
			return File.Exists(FileName) ? new ArrayList(File.ReadAllLines(FileName)) : new ArrayList();
		}

		/// <summary>
		/// The index of the key's section line in lines, -1 when the key is missing.
		/// </summary>
		private static int FindKey(ArrayList lines, string key)
		{
			for (int i = 0; i < lines.Count; i++)
			{
				if (string.Compare(((string)lines[i]).Trim(), "[" + key + "]", true) == 0)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// The index of the value's line in the key's section, -1 when it is missing.
		/// </summary>
		private static int FindValue(ArrayList lines, int section, string valueName)
		{
			for (int i = section + 1; i < lines.Count && !((string)lines[i]).StartsWith("["); i++)
			{
				string line = (string)lines[i];
				int equals = line.IndexOf('=');
				if (equals > 0 && string.Compare(line.Substring(0, equals).Trim(), valueName, true) == 0)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Null when the key is not in the file.
		/// </summary>
		public CERegistryKey OpenSubKey(string subKey)
		{
			string key = name.Length == 0 ? subKey : name + "\\" + subKey;
			return FindKey(ReadLines(), key) < 0 ? null : new CERegistryKey(key);
		}

		/// <summary>
		/// The value's text, null when it is missing.
		/// </summary>
		public object GetValue(string valueName)
		{
			ArrayList lines = ReadLines();
			int section = FindKey(lines, name);
			int line = section < 0 ? -1 : FindValue(lines, section, valueName);
			if (line < 0)
				return null;
			string text = (string)lines[line];
			return text.Substring(text.IndexOf('=') + 1).Trim().TrimEnd('\0');
		}

		public void SetValue(string valueName, object data)
		{
			ArrayList lines = ReadLines();
			int section = FindKey(lines, name);
			if (section < 0)
			{
				lines.Add("[" + name + "]");
				section = lines.Count - 1;
			}
			int line = FindValue(lines, section, valueName);
			if (line < 0)
				lines.Insert(section + 1, valueName + "=" + data);
			else
				lines[line] = valueName + "=" + data;
			File.WriteAllLines(FileName, (string[])lines.ToArray(typeof(string)));
		}
	}
}
