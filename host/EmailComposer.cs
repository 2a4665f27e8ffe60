using System;
using Xamarin.Forms;

[assembly: Dependency (typeof (Selmelix.Host.EmailComposer))]

namespace Selmelix.Host
{
	/// <summary>
	/// This head's IEmailComposer: it opens a mailto: URI, which the device hands to the mail app.
	/// </summary>
	public class EmailComposer : IEmailComposer
	{
		public void SendEmail (string toAddress, string subject, string body)
		{
			Device.OpenUri (new Uri ("mailto:" + toAddress + "?subject=" + Uri.EscapeDataString (subject) + "&body=" + Uri.EscapeDataString (body)));
		}
	}
}
