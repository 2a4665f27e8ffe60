/*
 * Builds a themed home screen showing today's date and a news message fetched from the configured
 * newsAPI endpoint whenever the page appears. The fetch stores the message, its URL and a loaded
 * flag in ConfigManager's shared state, which WebPage.reload reads. See switches the parent tab
 * page to its second child and has that WebPage load the news URL.
 */
using System;
using System.Net;
using System.IO;

using Xamarin.Forms;
using Newtonsoft.Json.Linq;
namespace Selmelix
{
	public partial class HomePage : ContentPage
	{
		public HomePage ()
		{
			InitializeComponent ();
			Color windowColor = ThemeManager.Instance.windowColor;
			Color fontColor = ThemeManager.Instance.fontColor;
			newsLbl.TextColor = fontColor;
			newsLblBG.BackgroundColor = windowColor;
			// Day and month are unpadded, so day 5 of month 3 shows as 5/3/ followed by the
			// four-digit year.
			dateLbl.Text = String.Format ("{0:d/M/yyyy}", DateTime.Now);
			dateLbl.TextColor = fontColor;
			dateLbl.BackgroundColor = windowColor;
			titleLbl.Text = ThemeManager.Instance.newsTitle;
			titleLbl.TextColor = fontColor;
			titleLbl.BackgroundColor = windowColor;
			seeBtn.BackgroundColor = windowColor;
			seeBtn.TextColor = fontColor;
			if(Device.OS ==  TargetPlatform.Android)
				this.BackgroundImage = "background.jpg";
			else
				bgimage.Source = "background.jpg";
		
		}
		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			fetchNews ();
		}
		private void fetchNews(){
			HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(ConfigManager.Instance.configStringValue("newsAPI"));
			request.Method = "GET";
			request.BeginGetResponse (new AsyncCallback( asyncResult =>
				{
					HttpWebRequest req = null;
					HttpWebResponse response = null;
					req = (HttpWebRequest)asyncResult.AsyncState;
					try
					{
						response = (HttpWebResponse)req.EndGetResponse (asyncResult);
					}
					catch(Exception ex)
					{
						// A failed request leaves the shared news fields and the label unchanged.
						return;
					}
					string json = string.Empty;
					using(var sr = new StreamReader(response.GetResponseStream ()))
					{
						json = sr.ReadToEnd ();
					}

					var joResponse = JObject.Parse (json);
					ConfigManager.Instance.news = (string)joResponse["message"];
					ConfigManager.Instance.newsURL = (string)joResponse["url"];
					ConfigManager.Instance.newsLoaded = true;
					// The callback runs off the UI thread, so the label update is marshalled to
					// the main thread.
					Device.BeginInvokeOnMainThread(()=>{
						newsLbl.Text = ConfigManager.Instance.news;
						if(Device.OS == TargetPlatform.WinPhone)
							newsLbl.TranslationY = - 10;
					});
				}), request);
		}

		public void See(System.Object sender, System.EventArgs args)
		{
			// Requires this page to sit directly in a TabbedPage whose child at index 1 is a
			// WebPage.
			TabbedPage page = (this.Parent as TabbedPage);
			WebPage webPage = (WebPage)page.Children [1];
			page.CurrentPage = page.Children [1];
			webPage.reload ();

		}
	}
}
