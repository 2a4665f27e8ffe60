/*
 * A shared, lazily created accessor that turns configuration strings into theme values. Each
 * property reads ConfigManager anew on every get.
 */
using Xamarin.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows;

namespace Selmelix
{
	public class ThemeManager
	{
		static ThemeManager instance;

		public ThemeManager ()
		{

		}

		public static ThemeManager Instance
		{

			get{
				if (instance == null) {
					instance = new ThemeManager ();
				}
				return instance;
			}
		}

		public Color windowColor{
			get{
				var color = Color.FromHex(ConfigManager.Instance.configStringValue("newsBgColor"));
				// The window colour is the configured background with its alpha scaled by 0.75, so
				// an opaque colour ends up at 75% opacity.
				color = color.MultiplyAlpha (0.75);
				return color;
			}
		}

		public Color fontColor{
			get{
				return Color.FromHex(ConfigManager.Instance.configStringValue("newsFontColor"));
			}
		}

		public string newsTitle{
			get{
				return ConfigManager.Instance.configStringValue ("newsTitle");
			}
		}
	
			
	}
}
