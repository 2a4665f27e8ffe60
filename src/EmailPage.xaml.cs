/*
 * Shows the configured email address on a themed label; Send passes that address, subject
 * "contact" and an empty body to the platform email composer.
 */
using System;
using Xamarin.Forms;

namespace Selmelix
{
	public partial class EmailPage : ContentPage
	{
		public EmailPage ()
		{
			InitializeComponent ();
			EmailLbl.Text = ConfigManager.Instance.configStringValue ("email");
			EmailLbl.BackgroundColor = ThemeManager.Instance.windowColor;
			EmailLbl.TextColor = ThemeManager.Instance.fontColor;
			// Android sets the page background image; other platforms fill the bgimage element
			// instead.
			if(Device.OS ==  TargetPlatform.Android)
				this.BackgroundImage = "background.jpg";
			else
				bgimage.Source = "background.jpg";
			
			
			
		}
		public void Send(System.Object sender, System.EventArgs args)
		{
			DependencyService.Get<IEmailComposer> ().SendEmail (ConfigManager.Instance.configStringValue ("email"),"contact","");

		}
	}
}
