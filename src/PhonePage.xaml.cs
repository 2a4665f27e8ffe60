/*
 * Shows the configured phone number on a themed label and dials it when Call fires, choosing the
 * dialing route by platform.
 */
using System;
using Xamarin.Forms;

namespace Selmelix
{
	public partial class PhonePage : ContentPage
	{
		public PhonePage ()
		{
			InitializeComponent ();
			telLbl.Text = "Appeller le "+ ConfigManager.Instance.configStringValue ("phone");
			telLbl.TextColor = ThemeManager.Instance.fontColor;
			telLbl.BackgroundColor = ThemeManager.Instance.windowColor;
			if(Device.OS ==  TargetPlatform.Android)
				this.BackgroundImage = "background.jpg";
			else
				bgimage.Source = "background.jpg";


		}
		public void Call(System.Object sender, System.EventArgs args)
		{
			// iOS and Windows Phone go through the registered IPhoneComposer; every other platform
			// opens a tel: URI, and any exception from that is discarded.
			if (Device.OS == TargetPlatform.WinPhone || Device.OS == TargetPlatform.iOS) {
				DependencyService.Get<IPhoneComposer> ().PhoneCall (ConfigManager.Instance.configStringValue ("phone"));
			
			} else {
				try{
					Device.OpenUri(new Uri("tel://"+ConfigManager.Instance.configStringValue ("phone")));
				}
				catch(Exception ex){
					
				}
				

			}

		}
	}
}
