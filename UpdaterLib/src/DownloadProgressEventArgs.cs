/*
 * Carries one progress snapshot of a download: bytes read, expected total, transfer rate and a
 * whole-number percentage.
 */
using System;

namespace UpdaterLib
{
    public class DownloadProgressEventArgs : EventArgs
    {
        public long BytesRead { get; private set; }
        public long TotalBytes{ get; private set; }
        public long Percentage {  get; private set; }

        public double TransferRate { get; private set; }

        public DownloadProgressEventArgs(long bytesRead, long totalBytes, double transferRate)
        {
            BytesRead = bytesRead;
            TotalBytes = totalBytes;
            TransferRate = transferRate;
            
            // Integer division truncates, so 1999 of 2000 bytes gives 99; a totalBytes of zero
            // throws DivideByZeroException.
            Percentage = (bytesRead * 100) / totalBytes;
        }
    }
}
