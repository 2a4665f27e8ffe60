using System;
using System.Linq;
using Xamarin.Forms;

namespace Selmelix.Host
{
	/// <summary>
	/// The app's head on the stand-in device, where Android, iOS and WinPhone each have their own:
	/// it starts the app, then takes each other argument as a tap and prints the screen after each.
	/// </summary>
	public static class Program
	{
		static readonly TimeSpan idle = TimeSpan.FromSeconds (1);

		public static void Main (string[] args)
		{
			var taps = args.ToList ();
			var platform = Device.Android;
			var at = taps.IndexOf ("--platform");
			if (at >= 0) {
				platform = taps [at + 1];
				taps.RemoveRange (at, 2);
			}
			var pushed = taps.Remove ("--pushed");

			Forms.Init (platform);
			var app = new App (pushed);
			Forms.LoadApplication (app);
			Forms.RunMainLoop (idle);
			var tabs = (TabbedPage)app.MainPage;
			Console.Write (Forms.Render (tabs));
			foreach (var tap in taps) {
				var tab = tabs.Children.FirstOrDefault (page => page.Title == tap);
				if (tab != null)
					tabs.CurrentPage = tab;
				else
					(tabs.CurrentPage.FindByName<Element> (tap) as Button)?.SendClicked ();
				Forms.RunMainLoop (idle);
				Console.Write (Forms.Render (tabs));
			}
		}
	}
}
