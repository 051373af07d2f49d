/*
 * Shows a file-open dialog limited to common image extensions, with an all-files fallback, and
 * returns the chosen path, or null when the user cancels.
 */
using Microsoft.Win32;


namespace TelviRo.UI.WPFClient
{
    public static class Dialogs
    {
        public static string OpenImageFileDialog()
        {  
            var dlg = new OpenFileDialog();  
            dlg.Filter = "Image Files (.jpg, .jpeg, .gif, .png)|*.jpg; *.jpeg; *.gif; *.png|All Files (*.*)|*.*";
  
            // Show open file dialog box  
            var result = dlg.ShowDialog();  
  
            // Process open file dialog box results  
            if (result == true) 
            {  
                return dlg.FileName;  
            }

            // ShowDialog returns a nullable bool, so both false and null reach this line.
            return null;
        }
    }
}
