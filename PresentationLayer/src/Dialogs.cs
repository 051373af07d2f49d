/*
 * Shows a file-open dialog filtered to common image extensions, with an all-files fallback. It
 * returns the chosen path, or null when the user closes the dialog without confirming.
 */
namespace PresentationLayer
{
    using System.Collections.Generic;

    using Microsoft.Win32;

    public static class Dialogs
    {
        #region Methods
        public static string OpenImageFileDialog()
        {
            var openFileDialog = new OpenFileDialog
            {
                Filter = "Image Files (.jpg, .jpeg, .gif, .png)|*.jpg; *.jpeg; *.gif; *.png|All Files (*.*)|*.*"
            };

            var result = openFileDialog.ShowDialog();

            // ShowDialog yields false or null on cancel, and either case falls through to return
            // null.
            if (result.GetValueOrDefault() && result != null)
            {
                // Open document 
                return openFileDialog.FileName;
            }

            return null;
        }  
        #endregion
    }
}
