namespace BririDex.Model
{
	using System;
	using System.Data;
	using System.Linq;
	using System.Net;
	using System.Windows;
	using HP.SupportFramework.Common.Utilities;
	using HP.SupportFramework.Common.AppProperties;

	internal class Launcher
	{
		static string LanguageCode;
		internal static string getNPSRedirectorURL()
		{
			string npsUrl = "https://survey-redirector.example/Common/npcRedirectorPage.asp";
			try
			{
				// A RedirectServer value under this key replaces the default redirector address.
				// Any read error keeps the default.
				using (var registryLocation = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\" + SharedCommon.Set64BitPath() + "MellaDor\\DORDALIOTest"))
				{
					if (registryLocation != null)
					{
						var redirector = registryLocation.GetValue("RedirectServer");
						if (redirector != null)
						{
							npsUrl = (string)redirector;
						}
					}
				}
			}
			catch { }
			
			// If no url property is stored, the pattern does not match and the address is empty.
			if (Application.Current.Properties["url"]?.ToString() is string url)
			{
				if (string.IsNullOrEmpty(url))
				{
					return string.Empty;
				}

				// The Url that launches the app be of the form http:?a=b&c=d and not http:?a=b?c=d
				// => test that urls starts with "?" and if not add it
				if (!url.StartsWith("?"))
				{
					url = "?" + url;
				}
				// The decoded copy is used only to find the language. The address is built from
				// the undecoded url.
				string newValue = System.Net.WebUtility.UrlDecode(url);
				int index = newValue.IndexOf("LC=");
				if (index == -1)
				{
					index = newValue.IndexOf("Lc=");
				}
				// Up to five characters after "LC=" or "Lc=" are taken, so "?LC=de-DE&x=1" gives
				// "de-DE".
				if (index > 0)
				{
					LanguageCode = newValue.Substring(index + 3, Math.Min(5, newValue.Length - index - 3));
				}
				return String.Concat(npsUrl, url);
			}

			return String.Empty;
		}

		internal static double getWindowWidth()
		{
			// Only the part before "-" selects the width, so "de-DE" gives "de" and 1000. A missing
			// code gives 920.
			string locale = (LanguageCode ?? string.Empty).Split('-')[0];

			if (DebugLog.IsDebug)
			{
				DebugLog.LogDebugMessage("DORDALIO language: " + locale);
			}

			// Every language not listed below gets 920.
			double windowWidth = 920d;

			switch (locale)
			{
				// Bulgarian
				case "bg":
				// Czech
				case "cs":
				//Danish
				case "da":
				// German
				case "de":
				// Estonian
				case "et":
				// Finnish
				case "fi":
				// Italian
				case "it":
				// Lithuanian
				case "lt":
				// Dutch
				case "nl":
				// Polish
				case "pl":
				// Portuguese
				case "pt":
				// Russian
				case "ru":
				// Serbian
				case "sr":
				// Ukrainian
				case "uk":
				// Norwegian
				case "nb":
				// Hungarian
				case "hu":
				// Spanish
				case "es":
				// Slovak
				case "sk":
				// Swedish
				case "sv":
				// Turkish
				case "tr":
				// Greek
				case "el":
				// Latvian
				case "lv":
				// French
				case "fr":
					{
						windowWidth = 1000d;
						break;
					}
				default:
					{
						break;
					}
			}
			return windowWidth;
		}
	}
}
