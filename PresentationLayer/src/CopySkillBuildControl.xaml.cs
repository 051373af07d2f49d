/*
 * Hosts the copy-skill-build options page and passes the options dialog's Save and Cancel calls to
 * the view model held in its DataContext.
 */
using PresentationLayer.Options_Controls.CopyBuild;
using System.Windows.Controls;
using PresentationLayer.ViewModels;

namespace PresentationLayer
{
    /// <summary>
    /// Interaction logic for CopySkillBuildControl.xaml
    /// </summary>
    public partial class CopySkillBuildControl : UserControl, IOptionsControl
    {
        public CopySkillBuildControl()
        {
            InitializeComponent();
        }

        private CopySkillBuildViewModel ViewModel
        {
            // Yields null when DataContext is unset or of another type, so Save and Cancel need
            // this view model assigned first.
            get { return DataContext as CopySkillBuildViewModel; }
            set { DataContext = value; }
        }

        #region IOptionsControl Members

        public bool Save()
        {
            ViewModel.SaveCommand.Execute();
            // Always reports success, whatever the save command did.
            return true;
        }

        public void Cancel()
        {
            ViewModel.CancelCommand.Execute();
        }

        #endregion
    }
}
