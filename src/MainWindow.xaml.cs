/*
 * Main window that hosts the survey. It starts hidden, off the taskbar and topmost. Only when a
 * network is available does it load translations, become visible, bind to itself and create a
 * WebBrowserWindow over resourceWindow.MainContentControl. AppContent supplies the NPSFeedback
 * control, whose accept button calls ShowSurvey to size and show the browser. The browser window
 * calls ShowWindowAsActive once a document has loaded, which pushes the stored zoom into the
 * browser control through ExecWB optical zoom.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

using HP.SupportFramework.Common.Utilities;
using HP.SupportFramework.Common.AppProperties;
using BririDex.Model;
using BririDex.Views;
using HP.SupportFramework.UI.ViewModel;

namespace BririDex
{
	public partial class MainWindow : Window, INotifyPropertyChanged
	{
		/// <summary>
		/// Stays null when no network was available at construction; ZoomValueChanged checks for
		/// that, and ShowSurvey exits the process when the call fails.
		/// </summary>
		public WebBrowserWindow wbo;
		/// <summary>
		/// Reference zoom: ZoomValueChanged divides by 0.85, so at this value the browser gets
		/// exactly _originalZoom.
		/// </summary>
		private double _zoomValue = 0.85;
		/// <summary>
		/// 0 means not yet measured; it is filled once, on the first zoom request made after a
		/// document exists.
		/// </summary>
		private int _originalZoom = 0;

		private HP.SupportFramework.UI.ViewModel.RelayCommand _closeCommand;
		private string _resourceTitle = null;
		private UserControl _currentusercontrol;

		public MainWindow()
		{
			InitializeComponent();

			Visibility = System.Windows.Visibility.Hidden;
			ShowInTaskbar = false;
			Topmost = true;
			Loaded += MainWindow_Loaded;

			resourceWindow.InitializeWindow(this);
			if (HP.SupportFramework.Common.AppProperties.SupportAssistantCommon.IsBidirectionalLanguage)
			{
				FlowDirection = System.Windows.FlowDirection.RightToLeft;
			}
			//If Network is not available, do not show window
			if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
			{
				AppTranslation.SetTranslationFiles();
				Visibility = System.Windows.Visibility.Visible;
				ShowInTaskbar = true;

				DataContext = this;

				// The browser window finds this window through Window.GetWindow on the placement
				// target, so the content control must already be in this window's tree.
				wbo = new WebBrowserWindow(resourceWindow.MainContentControl);
			}
		}

		private void MainWindow_Loaded(object sender, RoutedEventArgs e)
		{
			Topmost = false;
			if (HP.SupportFramework.Common.AppProperties.SupportAssistantCommon.IsBidirectionalLanguage)
			{
				FlowDirection = System.Windows.FlowDirection.RightToLeft;
			}
		}

		/// <summary>
		/// Any exception here ends the process with exit code 0, including the case where wbo is
		/// null.
		/// </summary>
		public void ShowSurvey()
		{
			try
			{
				wbo.ShowWebBrowserWindow();
				resourceWindow.NeedZoom = true;
			}
			catch
			{
				Environment.Exit(0);
			}
		}

		/// <summary>
		/// Called after the browser document completes, so the zoom can take effect now that a
		/// document exists.
		/// </summary>
		public void ShowWindowAsActive()
		{
			resourceWindow.ActiveWindow();
			ZoomValueChanged(_zoomValue);
		}

		#region"Zoom Feature"
		public double ZoomViewer
		{
			get { return _zoomValue; }
			set
			{
				// An equal value raises no notification and sends no new zoom.
				if (value != _zoomValue)
				{
					_zoomValue = value;
					OnPropertyChanged("ZoomViewer");
					ZoomValueChanged(_zoomValue);
				}
			}
		}
		#endregion

		#region "Close Feature"
		public RelayCommand CloseApp
		{
			get
			{
				if (_closeCommand == null)
				{
					// Created once and cached; the command parameter is ignored.
					_closeCommand = new RelayCommand(param => this.OnCloseApp());
				}
				return _closeCommand;
			}

		}
		private void OnCloseApp()
		{
			App.Current.Shutdown();
		}

		#endregion

		#region "Zoom"
		private void ZoomValueChanged(double newValue)
		{
			// Returns quietly until a document is loaded; the zoom is applied later through
			// ShowWindowAsActive.
			if (this.wbo == null || this.wbo.WebBrowser == null || this.wbo.WebBrowser.Document == null)
			{
				return;
			}
			if (_originalZoom == 0)
			{
				try
				{
					mshtml.IHTMLScreen2 screen = (mshtml.IHTMLScreen2)((mshtml.IHTMLWindow2)wbo.WebBrowser.Document.Window.DomWindow).screen;
					// 144 DPI gives 144*100/96 = 150; 96 DPI gives 100.
					_originalZoom = screen.deviceXDPI * 100 / 96;
					if (DebugLog.IsDebug)
					{
						DebugLog.LogDebugMessage("DeviceXDPI: " + screen.deviceXDPI);
					}
				}
				catch // try to handle getting screen size => may not be supported, especially in old OS with old version of WebBrowser control
				{
					_originalZoom = 100;
				}
			}
			//per browser internal logic, has to be int like 115 => 1.15 zoom
			object zoomvar = (int)(newValue * _originalZoom / 0.85);
			try
			{
				((IWebBrowser2)wbo.WebBrowser.ActiveXInstance).ExecWB(OLECMDID.OLECMDID_OPTICAL_ZOOM, OLECMDEXECOPT.OLECMDEXECOPT_DONTPROMPTUSER, ref zoomvar, System.IntPtr.Zero);
			}
			catch (Exception)
			{
				// The field is reset directly, so no PropertyChanged is raised for ZoomViewer.
				_zoomValue = 0.85;
			}
		}
		#endregion

		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Escape is read from the current keyboard state; Alt+F4 arrives as a system key, so
			// e.SystemKey is checked rather than e.Key.
			if (Keyboard.IsKeyDown(Key.Escape) || (Keyboard.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.F4))
			{
				OnCloseApp();
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
		}

		public string ResourceTitle
		{
			get
			{
				// The lookup result is cached; an empty string from a failed lookup is cached too,
				// since it is not null.
				if (_resourceTitle == null)
                    _resourceTitle = AppTranslation.GetTranslationFromKey("HLP_Title_AboutDORDALIO");
				return _resourceTitle;
			}
		}
		public UserControl AppContent
		{
			get
			{
				// Created once and given this window so its accept button can call ShowSurvey.
				if (_currentusercontrol == null)
					_currentusercontrol = new BririDex.Views.NPSFeedback(this);

				return _currentusercontrol;
			}
		}

		#region "PropertyChanged"

		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
