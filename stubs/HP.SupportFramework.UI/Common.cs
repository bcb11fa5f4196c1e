// Stand-in for the support framework that the program imports, which can't be had here: the
// debug log, the single-instance check, the UI language and registry path, and the command
// type, with only the members that the program calls.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Input;

namespace HP.SupportFramework.Common.Utilities
{
	public static class DebugLog
	{
		private static string _name;

		public static bool IsDebug { get; private set; }

		/// <summary>
		/// The second flag has no use in this stand-in.
		/// </summary>
		public static void Init(string name, bool isDebug, bool unused)
		{
			_name = name;
			IsDebug = isDebug;
		}

		public static void LogDebugMessage(string message)
		{
			Trace.WriteLine(message, _name);
		}

		public static void Flush(bool unused)
		{
			Trace.Flush();
		}
	}
}

namespace HP.SupportFramework.Common.AppProperties
{
	public static class SupportAssistantCommon
	{
		public static string UILanguage
		{
			get { return CultureInfo.CurrentUICulture.Name; }
		}

		public static bool IsBidirectionalLanguage
		{
			get { return CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft; }
		}
	}

	public static class SharedCommon
	{
		/// <summary>
		/// The registry path part under Software for 32-bit programs on a 64-bit Windows.
		/// </summary>
		public static string Set64BitPath()
		{
			return Environment.Is64BitOperatingSystem ? @"Wow6432Node\" : string.Empty;
		}
	}
}

namespace HP.SupportFramework.UI.Utilities
{
	public static class SingleInstance
	{
		/// <summary>
		/// True when another process with this process's name runs.
		/// </summary>
		public static bool isTaskRunning()
		{
			return Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1;
		}
	}
}

namespace HP.SupportFramework.UI.ViewModel
{
	public class RelayCommand : ICommand
	{
		private readonly Action<object> _execute;

		public RelayCommand(Action<object> execute)
		{
			_execute = execute;
		}

		public event EventHandler CanExecuteChanged { add { } remove { } }

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			_execute(parameter);
		}
	}
}
