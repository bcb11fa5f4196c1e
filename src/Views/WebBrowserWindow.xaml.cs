using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HP.SupportFramework.Common.Utilities;
using System.Runtime.InteropServices;
using System.Windows.Media;
using System.Windows.Interop;
using System.Threading;
using HP.SupportFramework.Common.AppProperties;
using BririDex.Model;

using forms = System.Windows.Forms;
namespace BririDex.Views
{
	public partial class WebBrowserWindow : System.Windows.Window, INotifyPropertyChanged
	{
		#region Custom AddEvents

		/// <summary>
		/// Null if the parent is not a MainWindow, in which case later member accesses throw.
		/// </summary>
		private MainWindow _owner = null;
		private FrameworkElement _placementTarget;
		/// <summary>
		/// The owner content's scale from "ContentScaleTransform"; it is null until this window is
		/// shown, and OnSizeLocationChanged treats null as 1.
		/// </summary>
		private ScaleTransform winScaleTransform = null;
		/// <summary>
		/// Set when AdjustWidthHeight recentres; cleared after one follow-up resize in
		/// OnSizeLocationChanged.
		/// </summary>
		private bool reResize = false;
		private System.Windows.Forms.HtmlDocument currentDoc = null;

		private System.Windows.Visibility _webBrowserVisible;
		public System.Windows.Forms.WebBrowser WebBrowser
		{
			get
			{
				return wbMain;
			}
		}
		#endregion
		public WebBrowserWindow(FrameworkElement placementTarget)
		{
			// Zero size keeps the window empty until OnSizeLocationChanged gives it real bounds
			// with MoveWindow.
			Height = 0;
			Width = 0;
			InitializeComponent();
			_placementTarget = placementTarget;
			// A null result would throw at _parent.IsVisible, so the placement target must already
			// sit inside a window.
			Window _parent = Window.GetWindow(placementTarget);
			_owner = _parent as MainWindow;

			wbMain.Navigating += wbMain_Navigating;
			wbMain.DocumentCompleted += wbMain_DocumentCompleted;

			wbMain.IsWebBrowserContextMenuEnabled = false;
			wbMain.AllowWebBrowserDrop = false;
			wbMain.ScriptErrorsSuppressed = true;

			if (_parent.IsVisible)
			{
				winScaleTransform = (System.Windows.Media.ScaleTransform)_owner.resourceWindow.FindName("ContentScaleTransform");
				Owner = _parent;
				this.Show();
			}
			else
			{
				// Stays subscribed, so each time the parent becomes visible this window is shown
				// again and the owner reactivated.
				_parent.IsVisibleChanged += (object _, DependencyPropertyChangedEventArgs _args) =>
				{
					try
					{
						if (_parent.IsVisible)
						{
							winScaleTransform = (System.Windows.Media.ScaleTransform)_owner.resourceWindow.FindName("ContentScaleTransform");
							Owner = _parent;
							this.Show();
							_owner.ShowWindowAsActive();
						}
					}
					catch { }
				};
			}
			DataContext = this;
			// Background thread so it cannot keep the process alive; LoadHtml still hands the
			// navigation back to the UI thread through Dispatcher.Invoke.
			new Thread(LoadHtml)
			{
				IsBackground = true
			}.Start();
		}

		/// <summary>
		/// Each call adds new handlers without removing earlier ones, so repeated calls run
		/// placement several times per move or resize.
		/// </summary>
		public void ShowWebBrowserWindow()
		{
			System.EventHandler evtChanged = (_, _args) =>
			{
				OnSizeLocationChanged();
			};
			_owner.LocationChanged += evtChanged;

			System.Windows.SizeChangedEventHandler evtChanged1 = (_, _args) =>
			{
				OnSizeLocationChanged();
			};
			_placementTarget.SizeChanged += evtChanged1;

			// The owner is sized first; AdjustWidthHeight then clamps it to the work area and
			// recentres it.
			_owner.Width = Launcher.getWindowWidth();
            _owner.Height = 1450;
			AdjustWidthHeight();

			// When the owner's state differs from this window's, placement runs now rather than
			// waiting for a move or resize event.
			if (_owner.WindowState != WindowState)
			{
				OnSizeLocationChanged();
			}
		}

		void wbMain_Navigating(object sender, System.Windows.Forms.WebBrowserNavigatingEventArgs e)
		{
			if ((e.Url != null) && DebugLog.IsDebug)
			{
				DebugLog.LogDebugMessage("wbMain_Navigating: " + e.Url.AbsoluteUri);
			}
		}

		private void AdjustWidthHeight(bool setLocation = true)
		{
			try
			{
				// The 1450 height and the width from Launcher (920 or 1000) are clamped to the
				// work area; a work area 1040 high gives a height of 1040.
				double newHeight = 1450;
				double newWidth = Launcher.getWindowWidth();

				double WORKING_AREA_WIDTH = System.Windows.SystemParameters.WorkArea.Width;
				double WORKING_AREA_HEIGHT = System.Windows.SystemParameters.WorkArea.Height;
				if (newWidth > WORKING_AREA_WIDTH) newWidth = WORKING_AREA_WIDTH;
				if (newHeight > WORKING_AREA_HEIGHT) newHeight = WORKING_AREA_HEIGHT;

				if (setLocation)
				{
					// Set before resizing, since the owner resize can raise SizeChanged on the
					// placement target and reach OnSizeLocationChanged.
					reResize = true;
				}

				_owner.Height = newHeight;
				_owner.Width = newWidth;
				
				if (setLocation)
				{
					var source = PresentationSource.FromVisual(_owner);
					// The screen is chosen from this window's handle, not the owner's.
					var screen = forms.Screen.FromHandle(new WindowInteropHelper(this).Handle);
					// Centres the owner on the screen that holds this window. M11 and M22 convert the
					// screen origin and work area from device pixels to WPF units; at 150% scaling
					// they are about 0.667. The new size is used, as ActualWidth is not yet updated.
					_owner.Left = (screen.Bounds.X + screen.WorkingArea.Width / 2.0) * source.CompositionTarget.TransformFromDevice.M11 - newWidth / 2.0;
					_owner.Top = (screen.Bounds.Y + screen.WorkingArea.Height / 2.0) * source.CompositionTarget.TransformFromDevice.M22 - newHeight / 2.0;
				}
			}
			catch (Exception)
			{
			} // Swallow exceptions trying to detirmine working area
		}
		/// <summary>
		/// Runs on the background thread. Invoke blocks until Navigate returns, and an exception
		/// raised inside it, including one from getNPSRedirectorURL, flushes the log and exits with
		/// code 0.
		/// </summary>
		private void LoadHtml()
		{
			try
			{
				this.Dispatcher.Invoke(() =>
				{
					wbMain.Navigate(Launcher.getNPSRedirectorURL());
				});
			}
			catch
			{
				if (DebugLog.IsDebug)
				{
					DebugLog.Flush(true);
				}
				Environment.Exit(0);
			}
		}

		#region event handlers 
		public System.Windows.Visibility IsWebBrowserVisible
		{
			get { return _webBrowserVisible; }
			set
			{
				_webBrowserVisible = value;
				OnPropertyChanged("IsWebBrowserVisible");
			}
		}
		
		void wbMain_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
		{
			if (DebugLog.IsDebug)
			{
				// e.Url is read outside the try block.
				DebugLog.LogDebugMessage("DocumentCompleted: " + e.Url.AbsoluteUri);
			}

			try
			{
				if (DebugLog.IsDebug)
				{
					DebugLog.LogDebugMessage("Enter into wbMain_DocumentCompleted");
				}

				wbMain.Focus();
				currentDoc = wbMain.Document;
				// A null Body throws here, leading to the exit path below.
				currentDoc.Body.KeyDown += this.Body_KeyDown;
                currentDoc.Body.SetAttribute("scroll", "auto");
            }
            catch (Exception b)
			{
				if (DebugLog.IsDebug)
				{
					DebugLog.LogDebugMessage("WbMain_DocumentCompleted: " + b.Message);
				}
				if (DebugLog.IsDebug)
				{
					DebugLog.Flush(true);
				}
				Environment.Exit(0);
			}
			finally
			{
				// Activates the owner, which reapplies zoom now that Document is set.
				_owner.ShowWindowAsActive();
			}
		}
		private void Body_KeyDown(object sender, System.Windows.Forms.HtmlElementEventArgs e)
		{
			// Setting ReturnValue to false cancels the page refresh.
			if (e.KeyPressedCode == (int)forms.Keys.F5)
			{
				e.ReturnValue = false;
			}

			// Escape comes from the WPF keyboard state, because this WinForms event only carries a
			// key code; closing Owner closes the main window.
			if (Keyboard.IsKeyDown(Key.Escape) || (Keyboard.Modifiers == ModifierKeys.Alt && e.KeyPressedCode == (int)forms.Keys.F4))
			{
				Owner.Close();
			}
		}

		#endregion

		#region Window Handlers

		private void OnSizeLocationChanged()
		{
            try
			{
                // The clamp keeps the 77-unit header allowance between 46.2 and 154.
                double zoomLevel = winScaleTransform == null ? 1 : winScaleTransform.ScaleY;
                if (zoomLevel < 0.6) zoomLevel = 0.6;
                if (zoomLevel > 2) zoomLevel = 2;
                System.Windows.Point adjustPlacementTargetLocation = _placementTarget.TranslatePoint(new System.Windows.Point(), _owner);
				// Example: a normal owner 1000×1040 at scale 1 gives 980 × 948 (1040 − 77 − 15);
				// when maximized, 5 and 10 are subtracted instead.
				System.Windows.Point webBrowserSize = (_owner.WindowState == System.Windows.WindowState.Maximized ?
                    new System.Windows.Point(_owner.ActualWidth - 5, _owner.ActualHeight - 77 * zoomLevel - 10) : new System.Windows.Point(_owner.ActualWidth - 20, _owner.ActualHeight - 77 * zoomLevel - 15));
                HwndSource paraHwndSource = (HwndSource)PresentationSource.FromVisual(_owner);
				HwndTarget ht = paraHwndSource.CompositionTarget;
				// Converts WPF units to device pixels; at 150% scaling, 980 becomes 1470.
				adjustPlacementTargetLocation = ht.TransformToDevice.Transform(adjustPlacementTargetLocation);
				webBrowserSize = ht.TransformToDevice.Transform(webBrowserSize);
				Win32.POINT p = new Win32.POINT(adjustPlacementTargetLocation);
				// Turns the point relative to the owner's client area into screen coordinates, as
				// MoveWindow needs.
				Win32.ClientToScreen(paraHwndSource.Handle, ref p);
				Win32.POINT s = new Win32.POINT(webBrowserSize);
				Win32.MoveWindow(((HwndSource)PresentationSource.FromVisual(this)).Handle, p.X, p.Y, s.X, s.Y, true);

				// One follow-up pass: if this window's height differs from the page's scroll
				// height, the size is clamped again without recentring.
				if (reResize)
				{
					var oldHeight = this.Height;
					// Null when no document exists yet, which compares as different from Height.
					var newHeight = currentDoc?.Body.ScrollRectangle.Height;
					if (oldHeight != newHeight)
					{
						reResize = false;
						AdjustWidthHeight(setLocation: false);
					}
				}
			}
			catch
			{

			}
		}

		#endregion

		/// <summary>
		/// Same keys as MainWindow, but this closes Owner instead of shutting down the application.
		/// </summary>
		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (Keyboard.IsKeyDown(Key.Escape) || (Keyboard.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.F4))
			{
				Owner.Close();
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
