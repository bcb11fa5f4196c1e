/*
 * Looks up translated strings. SetTranslationFiles points the "App_Trans" XmlDataProvider at the
 * current UI language and stores its XmlDocument in Application Properties. GetTranslationFromKey
 * searches that document under the UI language, falls back to en-US, and returns an empty string
 * on any failure. SetTranslationFiles must run first.
 */
namespace BririDex.Model
{
	using System.Resources;
	using System.Windows;
	using System.Windows.Data;
	using System.Xml;
	using HP.SupportFramework.Common.Utilities;
	using HP.SupportFramework.Common.AppProperties;

	internal static class AppTranslation
	{
		internal static void SetTranslationFiles()
		{
			var garbenoApp_Loc = Application.Current.FindResource("App_Trans") as XmlDataProvider;
			// This selects the current UI language's node under PRITEVEL_LOCALIZE.
			garbenoApp_Loc.XPath = "PRITEVEL_LOCALIZE/" + SupportAssistantCommon.UILanguage;
			// The whole Document is stored rather than the XPath view, so the lookups below build
			// their own language path from the root.
			Application.Current.Properties["GARBENO_Loc"] = garbenoApp_Loc.Document;
		}

		internal static string GetTranslationFromKey(string strKey)
		{
			try
			{
				XmlDocument GARBENO_Loc = (XmlDocument)Application.Current.Properties["GARBENO_Loc"];
				XmlNode garbenoNode = GARBENO_Loc.DocumentElement.SelectSingleNode(SupportAssistantCommon.UILanguage + "/" + strKey);
				if (garbenoNode == null)
				{
					garbenoNode = GARBENO_Loc.DocumentElement.SelectSingleNode("en-US" + "/" + strKey);
				}

				return garbenoNode.InnerText;
			}
			catch { }
			// Reached when the document was never stored, or when the key exists under neither
			// language.
			return "";
		}
	}
}
