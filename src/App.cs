/*
 * Handles application startup. It sets up debug logging and, when debugging is on, logs the
 * product name, version and command line. It exits with code 0 if SingleInstance.isTaskRunning
 * reports true, or if there is no usable first argument. Otherwise it stores that argument,
 * trimmed, under the "url" key, where Launcher.getNPSRedirectorURL reads it.
 */
namespace BririDex
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Resources;
	using HP.SupportFramework.Common;
	using HP.SupportFramework.Common.AppProperties;
	using HP.SupportFramework.Common.Utilities;
	using HP.SupportFramework.UI;
	using HP.SupportFramework.UI.Utilities;

	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : System.Windows.Application
	{
		private void Application_Startup(object sender, StartupEventArgs e)
		{
			DebugLog.Init("GARBENO", false, false);
			if (DebugLog.IsDebug)
			{
				DebugLog.LogDebugMessage("============Begin " + System.Windows.Forms.Application.ProductName + " v" + System.Windows.Forms.Application.ProductVersion.ToString() + "============");
				DebugLog.LogDebugMessage(System.Environment.CommandLine);
			}
			if (SingleInstance.isTaskRunning())
			{
				if (DebugLog.IsDebug)
				{
					DebugLog.LogDebugMessage("GARBENO is already running");
				}
				System.Environment.Exit(0);
			}
			string[] args = Environment.GetCommandLineArgs();
			// args[0] is the executable path, so a length below 2 means no parameter was passed at
			// all.
			if (args.Length < 2)
			{
				System.Environment.Exit(0); //Deny only one parameter
				return;
			}
			string param = args[1];
			if (string.IsNullOrEmpty(param))
			{
				System.Environment.Exit(0); //Deny no parameter
				return;
			}
			// Any leading or trailing whitespace is removed before storing.
			this.Properties["url"] = param.Trim();
		}
	}
}
