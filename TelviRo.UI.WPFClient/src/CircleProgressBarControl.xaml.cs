using System.Windows.Controls;

namespace TelviRo.UI.WPFClient
{
	/// <summary>
	/// Interaction logic for CircleProgressBarControl.xaml
	/// </summary>
	public partial class CircleProgressBarControl : UserControl
	{
		public CircleProgressBarControl()
		{
			// Loads the XAML; named elements like viewbox stay null until this runs.
			this.InitializeComponent();
		}
	}
}
