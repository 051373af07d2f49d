/*
 * Shows a print preview of a hero. When the window loads, HeroPaginator's pages are written into a
 * temporary XPS package, and the package's fixed document sequence is shown in the DocumentViewer.
 * The package is kept in a field while the viewer reads from it and is closed when the window
 * closes.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Windows.Controls;
using TelviRo.Business.Entities;

namespace TelviRo.UI.WPFClient.Views
{
    /// <summary>
    /// Interaction logic for WindowPrint.xaml
    /// </summary>
    public partial class WindowPrint : Window
    {
        private HeroPrintingSettings heroPrintingSettings;
        private XpsDocument xpsDocument;

        public WindowPrint(HeroPrintingSettings heroPrintingSettings)
        {
            InitializeComponent();
            this.heroPrintingSettings = heroPrintingSettings;
        }

        private void DockPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // GetTempFileName creates an empty file, and deleting it leaves a unique path where
            // XpsDocument can create its own package.
            string tempXpsPath = Path.GetTempFileName();

            File.Delete(tempXpsPath);
            // Loaded can fire more than once, so any package from an earlier load is closed before
            // it is replaced.
            if (xpsDocument != null)
                xpsDocument.Close();
            xpsDocument = new XpsDocument(tempXpsPath, FileAccess.ReadWrite);
            {
                XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsDocument);

                writer.Write(new HeroPaginator(heroPrintingSettings));
                this.DocumentViewer.Document = xpsDocument.GetFixedDocumentSequence();
            }
            // For a hero named "X", the title reads "X - print - TelviRo".
            this.Title = String.Format("{0} - print - TelviRo", heroPrintingSettings.Hero.Name);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (xpsDocument != null)
                xpsDocument.Close();
        }
    }
}
