/*
 * Holds one download progress report: the percentage, passed to ProgressChangedEventArgs with no
 * user state, plus byte counts and a transfer rate. The values are stored exactly as given;
 * computing them and choosing their units is up to the IUpdatesDownloader that raises the event.
 */
namespace ValtaTro.Blocks.Updater
{
    #region Using Directives

    using System.ComponentModel;

    #endregion

    public class DownloadUpdatesProgressChangedEventArgs : ProgressChangedEventArgs
    {
        public long TotalBytes { get; private set; }

        public long TotalMegaBytes { get; private set; }

        public long BytesReaded { get; private set; }

        public double TransferRate { get; private set; }

        public DownloadUpdatesProgressChangedEventArgs(int percentage, long totalBytes, long totalMegaBytes, long bytesReaded, double transferRate)
            : base (percentage, null)
        {
            this.TotalBytes = totalBytes;
            this.TotalMegaBytes = totalMegaBytes;
            this.BytesReaded = bytesReaded;
            this.TransferRate = transferRate;
        }
    }
}
