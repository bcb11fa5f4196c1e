// Stand-in for the support framework's window chrome, which can't be had here.
using System.Windows;
using System.Windows.Controls;

namespace HP.SupportFramework.UI.Controls
{
	public partial class ResourceWindow : UserControl
	{
		private Window _window;

		public ResourceWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows or collapses the zoom slider.
		/// </summary>
		public bool NeedZoom
		{
			get { return ZoomSlider.Visibility == Visibility.Visible; }
			set { ZoomSlider.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}

		public void InitializeWindow(Window window)
		{
			_window = window;
		}

		public void ActiveWindow()
		{
			_window.Activate();
		}
	}
}
