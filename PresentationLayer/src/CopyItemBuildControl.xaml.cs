/*
 * A WPF options control that keeps its view model in DataContext and passes Save and Cancel on to
 * that view model's commands.
 */
using System.Windows;
using System.Windows.Controls;
using PresentationLayer.ViewModels;

namespace PresentationLayer
{
	public partial class CopyItemBuildControl : UserControl, Options_Controls.CopyBuild.IOptionsControl
	{
		public CopyItemBuildControl()
		{
			this.InitializeComponent();
		}

        public CopyItemBuildViewModel ViewModel
        {
            // Yields null for any other DataContext type; Save and Cancel assume a view model is
            // set.
            get { return this.DataContext as CopyItemBuildViewModel; }
            set { this.DataContext = value; }
        }

        public bool Save()
        {
            this.ViewModel.SaveCommand.Execute();
            // Always reports success.
            return true;
        }

        public void Cancel() { this.ViewModel.CancelCommand.Execute(); }
    }
}
