/*
 * Hosts a web view that normally shows the configured website and can instead show the current
 * news URL. OnAppearing resets the website source unless reload has run, so a news page opened
 * from HomePage is not replaced when the tab reappears. reload uses the shared news URL if
 * HomePage already fetched it; otherwise it fetches newsAPI itself and fills the same shared
 * fields.
 */
using System;
using System.Net;
using System.IO;
using Xamarin.Forms;
using Newtonsoft.Json.Linq;

namespace Selmelix
{
	public partial class WebPage : ContentPage
	{
		
		bool noReload = false;
		public WebPage ()
		{
			InitializeComponent ();
			// On iOS only, the stack gets 20 units of top padding.
			if(Device.OS ==  TargetPlatform.iOS)
				stack.Padding = new Thickness (0, 20, 0, 0);
		}

		public void resetSource(){
			try
			{
				
				webview.Source = ConfigManager.Instance.configStringValue ("website");
			}
			catch(Exception ex){
				
			}
		}
		protected override void OnAppearing ()
		{
			if (noReload)
				return;
			try{
			
			webview.Source = ConfigManager.Instance.configStringValue ("website");
			}
			catch(Exception ex){
				
			}
		base.OnAppearing ();
		}

		public void reload(){
			noReload = true;
			if (ConfigManager.Instance.newsLoaded)
			{
				String url = ConfigManager.Instance.getNewsURL (); 
				// A null URL leaves the web view on its current page.
				if(url != null)
					webview.Source = url;
			}
			else
			{
				HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create (ConfigManager.Instance.configStringValue ("newsAPI"));
				request.Method = "GET";
				request.BeginGetResponse (new AsyncCallback (asyncResult => {
					HttpWebRequest req = null;
					HttpWebResponse response = null;
					req = (HttpWebRequest)asyncResult.AsyncState;
					try {
						response = (HttpWebResponse)req.EndGetResponse (asyncResult);
					} catch (Exception) {
						return;
					}
					string json = string.Empty;
					using (var sr = new StreamReader (response.GetResponseStream ())) {
						json = sr.ReadToEnd ();
					}

					var joResponse = JObject.Parse (json);
					ConfigManager.Instance.news = (string)joResponse ["message"];
					ConfigManager.Instance.newsURL = (string)joResponse ["url"];
					ConfigManager.Instance.newsLoaded = true;
					// The response callback runs on a background thread, so the source change is
					// marshalled to the main thread.
					Device.BeginInvokeOnMainThread (() => {						
						
						String url = ConfigManager.Instance.getNewsURL (); 
					
						if(url != null)
							webview.Source = url;

				});
				}), request);
			}

		}
	
	}
}
