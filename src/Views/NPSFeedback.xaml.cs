/*
 * User control shown through MainWindow.AppContent. It keeps the window that created it, and its
 * accept click calls ShowSurvey on that window.
 */
using System.Net.NetworkInformation;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using HP.SupportFramework.Common.Utilities;
using HP.SupportFramework.Common.AppProperties;
using HP.SupportFramework.UI.ViewModel;
using HP.SupportFramework.UI.Controls;
using BririDex.Model;
using System.Windows.Controls.Primitives;

using forms = System.Windows.Forms;
namespace BririDex.Views
{
	public partial class NPSFeedback : System.Windows.Controls.UserControl
	{
		MainWindow _mainWindow;
		public NPSFeedback(MainWindow mainWindow)
		{
			InitializeComponent();
			_mainWindow = mainWindow;
		}

		private void AcceptSurvey_Click(object sender, RoutedEventArgs e)
		{
			_mainWindow.ShowSurvey();
		}
	}
}
