/*
 * Each time the page appears, it fills the address label and a single map pin from configuration,
 * colours the label from the theme, and centres the map on the configured coordinates with a 2 km
 * radius.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using System.Globalization;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Selmelix
{
	public partial class MapPage : ContentPage
	{
		public MapPage ()
		{
			InitializeComponent ();
		}

		protected override void OnAppearing()
		{
			// iOS devices require padding to move view content down from status bar.
			if (Device.OS == TargetPlatform.iOS)
				stack.Padding = new Thickness(0,20,0,0);

			addressLbl.Text = ConfigManager.Instance.configStringValue ("mapAddress");
			addressLbl.TextColor = ThemeManager.Instance.fontColor;
			addressLbl.BackgroundColor = ThemeManager.Instance.windowColor;
			addressLbl.XAlign = Xamarin.Forms.TextAlignment.Center;

			var lng = ConfigManager.Instance.configStringValue ("longitude");
			var lat = ConfigManager.Instance.configStringValue ("latitude");
			// Latitude and longitude are parsed with the invariant culture so that a "." decimal
			// separator works whatever the device locale. Position takes latitude first.
			var middle = new Position(float.Parse(lat, CultureInfo.InvariantCulture.NumberFormat), float.Parse(lng, CultureInfo.InvariantCulture.NumberFormat));
			map.MoveToRegion (MapSpan.FromCenterAndRadius (middle, Distance.FromKilometers (2)));

			var pin = new Pin
			{
				Type = PinType.SearchResult,
				Position =middle,
				Label = ConfigManager.Instance.configStringValue ("mapLabel"),
				Address = ConfigManager.Instance.configStringValue ("mapAddress")
			};
			// Clearing first keeps exactly one pin, since OnAppearing runs again on every return
			// to this tab.
			map.Pins.Clear ();
			map.Pins.Add (pin);
			base.OnAppearing ();
		}
	}
}
