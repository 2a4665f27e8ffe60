/*
 * A tab container that builds its five tabs (news, web, map, phone, email) on its first
 * appearance. It reacts to tab switches by triggering the phone, email or web page's action. The
 * pushed flag, given at construction, makes setup open and reload the web tab instead of the news
 * tab.
 */
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Selmelix
{
	public partial class MyTabbedPage : CustomTabbedPage
	{
		public bool isPushed;
		public MyTabbedPage(bool pushed = false)
		{
			isPushed = pushed;
			InitializeComponent ();
		}

		protected override void OnAppearing ()
		{
			// The tabs are built on the first appearing only; a resume or a closed modal page
			// shows the page again with the tabs it has.
			if (Children.Count == 0)
				setup ();
			base.OnAppearing ();
		}

		protected override void OnCurrentPageChanged ()
		{
			base.OnCurrentPageChanged ();

			// The checks compare exact types, so a subclass of these pages triggers nothing.
			// Selecting the phone or email tab starts a call or a message at once, and the web tab
			// resets its source.
			if (this.CurrentPage.GetType() == typeof(PhonePage)) {
				var phonePage = (PhonePage)this.CurrentPage;
				phonePage.Call (null, null);
			} else if (this.CurrentPage.GetType () == typeof(EmailPage)) {
				var emailPage = (EmailPage)this.CurrentPage;
				emailPage.Send (null, null);
			} else if(this.CurrentPage.GetType () == typeof(WebPage)) {
				var webPage = (WebPage)this.CurrentPage;
				webPage.resetSource ();
			}
		}

		public void setup()
		{
			var homePage = new HomePage {
				Icon = "home.png",
				Title = "News",
				ClassId = "home"
			};

			var webPage = new WebPage {
				Icon = "www.png",
				Title = "WWW"
			};

			var mapPage = new MapPage {
				Icon = "map.png",
				Title = "Map"
			};

			var phonePage = new PhonePage {
				Icon = "phone.png",
				Title = "Phone"
			};

			var emailPage = new EmailPage {
				Icon = "email.png",
				Title = "Email"
			};

			Children.Add (homePage);
			Children.Add (webPage);
			Children.Add (mapPage);
			Children.Add (phonePage);
			Children.Add (emailPage);

			// Children[0] is the news page and Children[1] the web page only because of the order
			// of the Add calls above, so reordering them changes which tab opens.
			SelectedItem = Children [0];

			if (isPushed == true) {
				SelectedItem = Children [1];
				webPage.reload ();
			}
		}
	}

}
