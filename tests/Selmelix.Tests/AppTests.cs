/*
 * Runs the whole app through Program.Main with the console captured, and optionally answers the
 * news request from a local HttpListener, then checks the printed screens. Run clears the shared
 * ConfigManager's news fields before each run and restores the console afterwards. Serve answers
 * every request with the same body until Run closes the listener. The tests then match fixed
 * colours, tab titles and opened URIs in the printed text.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Selmelix.Host;
using Xamarin.Forms;
using Xunit;

namespace Selmelix.Tests
{
	/// <summary>
	/// The jobs as a user runs them, through Program.Main. One class, so that the tests, which share
	/// the app's singletons, run one after another.
	/// </summary>
	public class AppTests
	{
		/// <summary>
		/// Served body with both a message and an absolute url, so that the News label and the WWW
		/// tab both take their text from the service.
		/// </summary>
		const string news = "{\"message\": \"Fête au village\", \"url\": \"http://example.org/fete\"}";
		static readonly ConfigManager config = ConfigManager.Instance;

		/// <summary>
		/// Runs the app with the news service serving news (stopped when null) and gives what it printed.
		/// </summary>
		static string Run (string served, params string[] args)
		{
			// Clears the news held by the shared ConfigManager, so that a run never shows a
			// message or url left over from an earlier test.
			config.news = config.newsURL = null;
			config.newsLoaded = false;
			HttpListener service = null;
			if (served != null) {
				service = new HttpListener ();
				service.Prefixes.Add (new Uri (new Uri (config.configStringValue ("newsAPI")), "/").ToString ());
				service.Start ();
				// Serve is async void and not awaited, so it answers requests while Main blocks
				// this thread in its main loop.
				Serve (service, Encoding.UTF8.GetBytes (served));
			}
			var printed = new StringWriter ();
			var console = Console.Out;
			Console.SetOut (printed);
			try {
				Program.Main (args);
			} finally {
				Console.SetOut (console);
				service?.Close ();
			}
			return printed.ToString ();
		}

		/// <summary>
		/// Close makes the pending GetContextAsync throw, and the catch turns that into the end of
		/// the loop instead of an unhandled exception in an async void method.
		/// </summary>
		static async void Serve (HttpListener service, byte[] body)
		{
			try {
				while (true) {
					var context = await service.GetContextAsync ();
					context.Response.OutputStream.Write (body, 0, body.Length);
					context.Response.Close ();
				}
			} catch (Exception) {
				// The service was stopped.
			}
		}

		[Fact]
		public void StartShowsTheTabsWithNewsInFront ()
		{
			var screen = Run (null);
			Assert.StartsWith ("[News] WWW Map Phone Email\n== News\n\"Les news de Selmelix\" #FFFFFFFF on #BF336699\n", screen);
			// Date line is day/month/year without leading zeros, in the same colours as the title.
			Assert.Contains ($"\"{DateTime.Now:d/M/yyyy}\" #FFFFFFFF on #BF336699\n", screen);
			var tabs = (TabbedPage)Application.Current.MainPage;
			// Hides and shows the tabbed page once more after the run, then checks that it still
			// has exactly five tabs.
			tabs.SendDisappearing ();
			tabs.SendAppearing ();
			Assert.Equal (5, tabs.Children.Count);
		}

		[Fact]
		public void NewsShowsTheServedMessageAndKeepsTheLabelWhenTheRequestFails ()
		{
			Assert.Contains ("\"Fête au village\" #FFFFFFFF", Run (news));
			// With no service the request fails, and the label is printed with empty text.
			Assert.Contains ("\"\" #FFFFFFFF", Run (null));
		}

		[Fact]
		public void SeeShowsTheNewsUrlOnWwwAndKeepsTheWebsiteForARelativeUrl ()
		{
			Assert.EndsWith ("[WWW] Map Phone Email\n== WWW\nweb http://example.org/fete\n", Run (news, "seeBtn"));
			// A relative url makes the WWW tab fall back to the website, which matches getNewsURL
			// giving null for "fete.html".
			Assert.EndsWith ("[WWW] Map Phone Email\n== WWW\nweb http://127.0.0.1:8765/\n", Run ("{\"url\": \"fete.html\"}", "seeBtn"));
		}

		[Fact]
		public void WwwShowsTheWebsite ()
		{
			// Tapping Map and then WWW shows the website, not the served news url.
			Assert.EndsWith ("[WWW] Map Phone Email\n== WWW\nweb http://127.0.0.1:8765/\n", Run (news, "Map", "WWW"));
		}

		[Fact]
		public void PushedStartShowsTheNewsUrlOnWww ()
		{
			// Equal, not EndsWith: with --pushed and no taps, the first and only printed screen
			// already has WWW in front.
			Assert.Equal ("News [WWW] Map Phone Email\n== WWW\nweb http://example.org/fete\n", Run (news, "--pushed"));
		}

		[Fact]
		public void MapShowsTheAddressARegionOf2KmAndThePin ()
		{
			var screen = Run (null, "Map", "WWW", "Map");
			Assert.Contains ("\"1 place de la Mairie, Paris\" #FFFFFFFF on #BF336699\n", screen);
			// The expected coordinates are widened from float to double, because the app's values
			// print with the extra digits of a float, not as 48.8566.
			Assert.Contains ($"map centre {(double)48.8566f}, {(double)2.3522f} radius 2 km\n", screen);
			Assert.EndsWith ($"radius 2 km\npin Selmelix, 1 place de la Mairie, Paris at {(double)48.8566f}, {(double)2.3522f}\n", screen);
		}

		[Fact]
		public void PhoneOpensTelOnAndroidAndCallsThePhoneComposerOnIos ()
		{
			var screen = Run (null, "Phone", "telLbl");
			Assert.Contains ("\"Appeller le 0123456789\"", screen);
			Assert.Equal (3, screen.Split ("open tel://0123456789\n").Length);
			// With iOS chosen, just opening the Phone tab prints a tel: URI without the slashes.
			Assert.Contains ("open tel:0123456789\n", Run (null, "--platform", "iOS", "Phone"));
		}

		[Fact]
		public void EmailWritesToTheAddressWithSubjectContact ()
		{
			var screen = Run (null, "Email", "EmailLbl");
			Assert.Contains ("\"contact@selmelix.example\"", screen);
			// The mailto URI, with subject "contact" and an empty body, is printed exactly twice.
			Assert.Equal (3, screen.Split ("open mailto:contact@selmelix.example?subject=contact&body=\n").Length);
		}

		[Fact]
		public void SettingsCutTheConnectionStringAndGiveOnlyAnAbsoluteNewsUrl ()
		{
			Assert.Equal ("Endpoint=sb://selmelix.servicebus.windows.net/", config.configStringValue ("NHConnection"));
			Assert.Equal ("placeholderKey", config.configStringValue ("NHSecret"));
			Assert.Equal ("0123456789", config.configStringValue ("phone"));
			Assert.Null (config.configStringValue ("absent"));
			// getNewsURL returns newsURL only when it is absolute, and null when it is relative or
			// unset.
			config.newsURL = "http://example.org/fete";
			Assert.Equal ("http://example.org/fete", config.getNewsURL ());
			config.newsURL = "fete.html";
			Assert.Null (config.getNewsURL ());
			config.newsURL = null;
			Assert.Null (config.getNewsURL ());
		}
	}
}
