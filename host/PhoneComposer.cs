using System;
using Xamarin.Forms;

[assembly: Dependency (typeof (Selmelix.Host.PhoneComposer))]

namespace Selmelix.Host
{
	/// <summary>
	/// This head's IPhoneComposer: it opens a tel: URI, which the device hands to the dialler.
	/// </summary>
	public class PhoneComposer : IPhoneComposer
	{
		public void PhoneCall (string number)
		{
			Device.OpenUri (new Uri ("tel:" + number));
		}
	}
}
