/*
 * Reads the embedded application.json resource once into a JObject and serves string settings from
 * it through a lazily created shared instance. The notification-hub entries are not stored as keys
 * of their own but are cut out of one semicolon-separated connection string.
 */
using System;
using Xamarin.Forms;
using System.Reflection;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Selmelix
{
	public class ConfigManager
	{
		static ConfigManager instance;
		JObject json;
		public string news;
		public string newsURL;
		public bool loaded;
		public bool newsLoaded;

		public ConfigManager ()
		{
			loaded = false;
			newsLoaded = false;

			loadConfig ();
		}

		public static ConfigManager Instance
		{
			
			get{
				if (instance == null) {
					instance = new ConfigManager ();
				}
				return instance;
			}
		}



		public void loadConfig()
		{
			// The loaded flag makes repeat calls return without reading or parsing the resource
			// again.
			if (loaded == true)
				return;
			
			var assembly = typeof(ConfigManager).GetTypeInfo().Assembly;
			// The resource name is the default namespace plus folder and file name, and the file
			// must be embedded under exactly that name.
			Stream fileStream = assembly.GetManifestResourceStream("Selmelix.Resources.application.json");
			string allTextAsString = string.Empty;

			using (StreamReader streamReader = new StreamReader(fileStream))
			{
				allTextAsString = streamReader.ReadToEnd();
			}
				
			json = JObject.Parse (allTextAsString);
			loaded = true;
		}

		public string configStringValue(string key)
		{
			string connectionString = string.Empty;
			// Example: for a value "Endpoint=x;Name=y;SharedAccessKey=z", NHConnection gives
			// "Endpoint=x", and NHSecret takes the third segment and drops its 16-character prefix
			// to give "z". Any other key is looked up directly in the JSON.
			if (key == "NHConnection") {
				connectionString = json.Value<string> ("NHConnectionString");
				return connectionString.Split (';') [0];
			} else if (key == "NHSecret") {
				connectionString = json.Value<string> ("NHConnectionString");
				connectionString = connectionString.Split (';') [2];
				return connectionString.Substring ("SharedAccessKey=".Length);
			} else {
				return json.Value<string> (key);
			}
		}

		public string getNews()
		{
			return news;
		}

		public string getNewsURL()
		{
			Uri validatedUri;
			// Returns the stored URL only when it parses as an absolute URI, and null otherwise.
			if (Uri.TryCreate (this.newsURL, UriKind.Absolute, out validatedUri)) {
				return this.newsURL;
			} else {
				return null;
			}
		}
	}


}
