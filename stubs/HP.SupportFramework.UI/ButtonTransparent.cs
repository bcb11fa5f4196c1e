// Stand-in for the support framework's transparent button, which can't be had here.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace HP.SupportFramework.UI.Controls
{
	public class ButtonTransparent : Button
	{
		public ButtonTransparent()
		{
			Background = Brushes.Transparent;
			BorderThickness = new Thickness(0);
		}
	}
}
