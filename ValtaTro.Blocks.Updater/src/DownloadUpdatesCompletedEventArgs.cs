/*
 * Reports how a download ended: an error, a cancellation, or success with a flag telling whether a
 * file with the expected hash was already present, so nothing was fetched. Reading that flag after
 * an error or cancellation throws.
 */
namespace ValtaTro.Blocks.Updater
{
    #region Using Directives

    using System;
    using System.ComponentModel;

    #endregion

    public class DownloadUpdatesCompletedEventArgs : AsyncCompletedEventArgs
    {
        public bool IsUpdaterAlreadyDownloaded
        {
            get { RaiseExceptionIfNecessary(); return this.isUpdaterAlreadyDownloaded; }
        }

        private readonly bool isUpdaterAlreadyDownloaded;

        public DownloadUpdatesCompletedEventArgs(Exception exp, bool cancelled)
            : base(exp, cancelled, null)
        { }

        public DownloadUpdatesCompletedEventArgs(bool isUpdaterAlreadyDownloaded)
            : base(null, false, null)
            { this.isUpdaterAlreadyDownloaded = isUpdaterAlreadyDownloaded; }
    }
}
