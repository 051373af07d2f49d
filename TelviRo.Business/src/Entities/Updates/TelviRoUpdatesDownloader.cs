/*
 * Downloads an update file over HTTP to a local path on a thread-pool thread, reporting progress
 * once a second and a completion result, both raised through the synchronization context captured
 * at construction. DownloadUpdatesAsync sets the busy flag, stores the URL and target path in
 * fields and queues DownloadUpdates; CancelAsync only clears a flag the read loop checks. One
 * download at a time is allowed, and isBusy is cleared in the finally block when the worker ends.
 */
using System;
using System.Net;
using System.Threading;
using System.IO;
using ValtaTro.Blocks.Updater;
using System.Timers;
using System.ComponentModel;

namespace TelviRo.Business.Entities.Updates
{
    public class TelviRoUpdatesDownloader : IUpdatesDownloader
    {
        /// <summary>
        /// Captured in the constructor; it is null when the object is constructed on a thread with
        /// no context, and events then fire on worker or timer threads.
        /// </summary>
        SynchronizationContext synchCont;
        bool isBusy;
        bool downloadUpdates;
        string downloadUrl;
        string updaterPath;
        /// <summary>
        /// Written by the read loop and reset by the timer each second; it feeds the
        /// kilobytes-per-second rate.
        /// </summary>
        long bytesReadedInLastSecond;
        double transferRate;
        
        public bool IsBusy
        {
            get { return isBusy; }
            set { } // required by interface IUpdatesDownloader
        }

        public TelviRoUpdatesDownloader()
        {
            synchCont = SynchronizationContext.Current;
        }

        public void DownloadUpdatesAsync(string downloadUrl, string updaterPath)
        {
            RaisceExceptionIfBusy();
            isBusy = true;
            downloadUpdates = true;
            this.downloadUrl = downloadUrl;
            this.updaterPath = updaterPath;
            ThreadPool.QueueUserWorkItem(ob => DownloadUpdates());
        }

        public void CancelAsync()
        {
            downloadUpdates = false;
        }

        private void DownloadUpdates()
        {
            System.Timers.Timer tmr = new System.Timers.Timer(1000);
            Stream stream = null;
            Stream fileStream = null;

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(downloadUrl);
                request.Credentials = CredentialCache.DefaultCredentials;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                long fileSize = response.ContentLength;
                // Integer division, e.g. 5,000,000 bytes gives 4 megabytes.
                long totalMegaBytes = fileSize / 1048576;

                OnEventOccured(DownloadUpdatesProgressChanged, new DownloadUpdatesProgressChangedEventArgs(0, fileSize, totalMegaBytes, 0, 0.0));

                stream = response.GetResponseStream();
                fileStream = new FileStream(updaterPath, FileMode.Create, FileAccess.Write);
                long totalBytesReaded = 0;
                int count = 0;
                int percentage = 0;

                byte[] readedBytes = new byte[2048];

                // Runs on a timer thread every 1000 ms; the rate is in whole kilobytes, e.g. 3,500
                // bytes in the last second gives 3.
                tmr.Elapsed += delegate
                    {
                        transferRate = (bytesReadedInLastSecond / 1024);
                        bytesReadedInLastSecond = 0;
                        OnEventOccured(DownloadUpdatesProgressChanged, new DownloadUpdatesProgressChangedEventArgs(percentage, fileSize, totalMegaBytes, totalBytesReaded, transferRate));
                    };
                tmr.Start();
                // The read happens before the flag is checked, so after cancellation the last
                // chunk read is discarded rather than written.
                while ((count = stream.Read(readedBytes, 0, readedBytes.Length)) > 0 && downloadUpdates)
                {
                    fileStream.Write(readedBytes, 0, count);
                    totalBytesReaded += count;
                    bytesReadedInLastSecond += count;
                    percentage = (int)((totalBytesReaded * 100) / (fileSize));
                }

                // The file is closed before completion is raised, so listeners can read and hash it.
                fileStream.Close();
                // Cancelled is reported as true when CancelAsync cleared the flag before the
                // stream ran out.
                OnEventOccured(DownloadUpdatesCompleted, new AsyncCompletedEventArgs(null, !downloadUpdates, null));
            }
            catch (Exception exc)
            {
                // Errors are delivered as the completion event's Error rather than thrown, since
                // the worker thread has no caller to catch them.
                OnEventOccured(DownloadUpdatesCompleted, new AsyncCompletedEventArgs(exc, false, null));
            }
            finally
            {
                if (stream != null)
                    stream.Close();
                if (fileStream != null)
                    fileStream.Close();
                tmr.Stop();
                isBusy = false;
            }
        }

        /// <summary>
        /// The handler arrives as the event's current delegate value, and the null check runs only
        /// when the action executes.
        /// </summary>
        private void OnEventOccured<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            System.Action invokeMethod = () =>
            {
                if (handler != null)
                    handler(this, args);
            };
            if (synchCont != null)
            {
                synchCont.Post(state => invokeMethod(), null);
            }
            else
            {
                invokeMethod();
            }
        }


        private void RaisceExceptionIfBusy()
        {
            if (isBusy)
                throw new InvalidOperationException("class doesn't support multiple async operations");
        }

        public event EventHandler<DownloadUpdatesProgressChangedEventArgs> DownloadUpdatesProgressChanged;

        public event EventHandler<AsyncCompletedEventArgs> DownloadUpdatesCompleted;
    }
}
