/*
 * Contract for the file transfer that the updater block delegates to. The block waits for
 * DownloadUpdatesCompleted after each DownloadUpdatesAsync call, so an implementation must raise
 * it for every download.
 */
namespace ValtaTro.Blocks.Updater
{
    #region Using Directives

    using System;
    using System.ComponentModel;

    #endregion

    public interface IUpdatesDownloader
    {
        event EventHandler<DownloadUpdatesProgressChangedEventArgs> DownloadUpdatesProgressChanged;

        event EventHandler<AsyncCompletedEventArgs> DownloadUpdatesCompleted;

        bool IsBusy { get; set; }

        void DownloadUpdatesAsync(string downloadUrl, string updaterPath);

        void CancelAsync();
    }
}
