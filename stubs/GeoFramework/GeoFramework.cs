// Stand-in for GeoFramework's GPS library (GeoFramework.Gps.NmeaInterpreter and the
// GeoFramework.Position it reports): a plain receiver with no device behind it. Its position is
// the setting GPS_POSITION, "latitude,longitude" in decimal degrees (e.g. "-33.8569,151.2153"),
// read when the receiver starts; without it the receiver has no fix.
using System;
using System.Globalization;

namespace GeoFramework
{
	/// <summary>
	/// A position on the earth in decimal degrees. Empty means no fix.
	/// </summary>
	public struct Position
	{
		public static readonly Position Empty = new Position();

		private double latitude;
		private double longitude;
		private bool hasFix;

		public Position(double latitude, double longitude)
		{
			this.latitude = latitude;
			this.longitude = longitude;
			hasFix = true;
		}

		public double Latitude
		{
			get { return latitude; }
		}

		public double Longitude
		{
			get { return longitude; }
		}

		public bool IsEmpty
		{
			get { return !hasFix; }
		}
	}
}

namespace GeoFramework.Gps
{
	/// <summary>
	/// The GPS receiver. Position is Empty until Start has found a fix.
	/// </summary>
	public class NmeaInterpreter
	{
		private Position position = Position.Empty;

		public Position Position
		{
			get { return position; }
		}

		public void Start()
		{
			position = Position.Empty;
			string setting = Environment.GetEnvironmentVariable("GPS_POSITION");
			if (setting == null)
				return;
			string[] parts = setting.Split(',');
			double latitude, longitude;
			if (parts.Length == 2
				&& double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out latitude)
				&& double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out longitude))
				position = new Position(latitude, longitude);
		}
	}
}
