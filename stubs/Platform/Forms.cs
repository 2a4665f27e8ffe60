// Stand-in for a Xamarin.Forms platform (Android, iOS, WinPhone): the device and its renderers.
// None is served or runs here, so this one runs the app in a console: it queues work for the main
// loop, prints the URIs the app opens, and gives the text that a screen would show.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Maps;

namespace Xamarin.Forms
{
	public static class Forms
	{
		static readonly BlockingCollection<Action> mainQueue = new BlockingCollection<Action> ();

		public static void Init (string runtimePlatform)
		{
			Device.PlatformServices = new PlatformServices (runtimePlatform);
			DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider> ();
		}

		public static void LoadApplication (Application application)
		{
			application.MainPage.SendAppearing ();
			if (application.MainPage is TabbedPage tabs) {
				tabs.PropertyChanging += (sender, e) => {
					if (e.PropertyName == nameof (TabbedPage.CurrentPage))
						tabs.CurrentPage?.SendDisappearing ();
				};
				tabs.PropertyChanged += (sender, e) => {
					if (e.PropertyName == nameof (TabbedPage.CurrentPage))
						tabs.CurrentPage?.SendAppearing ();
				};
			}
		}

		public static void RunMainLoop (TimeSpan idle)
		{
			while (mainQueue.TryTake (out var action, idle))
				action ();
		}

		public static string Render (Page page)
		{
			var screen = new StringBuilder ();
			Render (page, screen);
			return screen.ToString ();
		}

		static void Render (Element element, StringBuilder screen)
		{
			switch (element) {
			case TabbedPage tabs:
				screen.AppendLine (string.Join (" ", tabs.Children.Select (tab => tab == tabs.CurrentPage ? $"[{tab.Title}]" : tab.Title)));
				Render (tabs.CurrentPage, screen);
				return;
			case Page page:
				screen.AppendLine ("== " + page.Title);
				break;
			case Label label:
				Text (screen, label.Text, label.TextColor, label.BackgroundColor);
				break;
			case Button button:
				Text (screen, button.Text, button.TextColor, button.BackgroundColor);
				break;
			case WebView web:
				screen.AppendLine ("web " + (web.Source as UrlWebViewSource)?.Url);
				break;
			case Map map:
				var region = map.VisibleRegion;
				screen.AppendLine ($"map centre {region.Center.Latitude}, {region.Center.Longitude} radius {region.Radius.Kilometers} km");
				foreach (var pin in map.Pins)
					screen.AppendLine ($"pin {pin.Label}, {pin.Address} at {pin.Position.Latitude}, {pin.Position.Longitude}");
				break;
			}
			foreach (var child in element.LogicalChildren)
				Render (child, screen);
		}

		static void Text (StringBuilder screen, string text, Color color, Color background)
		{
			screen.AppendLine ($"\"{text}\" {color.ToHex ()} on {background.ToHex ()}");
		}

		class SystemResourcesProvider : ISystemResourcesProvider
		{
			/// <summary>
			/// Gives an empty dictionary, whereas a real platform fills in system resources such as
			/// the Device.Styles entries.
			/// </summary>
			public IResourceDictionary GetSystemResources () => new ResourceDictionary ();
		}

		class PlatformServices : IPlatformServices
		{
			public PlatformServices (string runtimePlatform) => RuntimePlatform = runtimePlatform;

			public string RuntimePlatform { get; }

			/// <summary>
			/// Work for the main thread is only queued, and it runs only inside RunMainLoop on the
			/// caller's thread. A real platform instead posts it to its UI thread, which runs it by
			/// itself.
			/// </summary>
			public void BeginInvokeOnMainThread (Action action) => mainQueue.Add (action);

			/// <summary>
			/// Prints the URI, where a real platform hands it to the system to open.
			/// </summary>
			public void OpenUriAction (Uri uri) => Console.WriteLine ("open " + uri.OriginalString);

			public Assembly[] GetAssemblies () => AppDomain.CurrentDomain.GetAssemblies ();

			public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

			/// <summary>
			/// Throws, where a real platform answers whether the caller is off the main thread.
			/// </summary>
			public bool IsInvokeRequired => throw new NotSupportedException ();
			public Ticker CreateTicker () => throw new NotSupportedException ();
			public string GetHash (string input) => throw new NotSupportedException ();
			public string GetMD5Hash (string input) => throw new NotSupportedException ();
			public Color GetNamedColor (string name) => throw new NotSupportedException ();
			public double GetNamedSize (NamedSize size, Type targetElementType, bool useOldSizes) => throw new NotSupportedException ();
			public SizeRequest GetNativeSize (VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException ();
			public Task<Stream> GetStreamAsync (Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException ();
			public IIsolatedStorageFile GetUserStoreForApplication () => throw new NotSupportedException ();
			public void QuitApplication () => throw new NotSupportedException ();
			public void StartTimer (TimeSpan interval, Func<bool> callback) => throw new NotSupportedException ();
		}
	}
}
