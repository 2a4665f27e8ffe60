using Xamarin.Forms;

namespace Selmelix
{
	public class App : Application
	{
		/// <summary>
		/// The pushed flag is passed straight on to MyTabbedPage.
		/// </summary>
		public App (bool pushed = false)
		{
			MainPage = new MyTabbedPage(pushed);
		}

		protected override void OnStart ()
		{
			// Handle when your app starts
		}

		protected override void OnSleep ()
		{
			// Handle when your app sleeps
		}

		protected override void OnResume ()
		{
			// Handle when your app resumes
		}
	}
}
