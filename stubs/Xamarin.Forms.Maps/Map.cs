// Stand-in for the Xamarin.Forms.Maps package, which no registry here serves: only what src/ calls,
// plus VisibleRegion, which MoveToRegion sets for the renderer stand-in (stubs/Platform) to read.
using System.Collections.Generic;

namespace Xamarin.Forms.Maps
{
	public struct Position
	{
		public Position (double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}

		public double Latitude { get; }
		public double Longitude { get; }
	}

	public struct Distance
	{
		public double Kilometers { get; private set; }

		public static Distance FromKilometers (double kilometers) => new Distance { Kilometers = kilometers };
	}

	public class MapSpan
	{
		public Position Center { get; private set; }
		public Distance Radius { get; private set; }

		public static MapSpan FromCenterAndRadius (Position center, Distance radius) => new MapSpan { Center = center, Radius = radius };
	}

	public enum PinType
	{
		SearchResult
	}

	public class Pin
	{
		public PinType Type { get; set; }
		public Position Position { get; set; }
		public string Label { get; set; }
		public string Address { get; set; }
	}

	public class Map : View
	{
		public IList<Pin> Pins { get; } = new List<Pin> ();
		public MapSpan VisibleRegion { get; private set; }

		public void MoveToRegion (MapSpan mapSpan) => VisibleRegion = mapSpan;
	}
}
