/*
 * Defines a TabbedPage subclass that adds no behaviour of its own.
 */
using Xamarin.Forms;

namespace Selmelix
{
	public class CustomTabbedPage :TabbedPage
	{
		public CustomTabbedPage ()
		{
		}
	}
}
