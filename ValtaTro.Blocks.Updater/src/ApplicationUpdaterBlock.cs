/*
 * Checks for a newer program version, then downloads and launches a separate updater executable,
 * with the slow work running off the caller's thread. CheckUpdatesAsync asks the
 * IUpdatesInfoProvider for the latest version, download URL and expected hash, and stores them in
 * fields that DownloadUpdatesAsync and RunUpdater read later, so a check has to succeed first.
 * Downloads go through the IUpdatesDownloader. A file, whether fresh or already present, is
 * accepted only if its hash matches the expected one. Results are raised as events posted to the
 * SynchronizationContext captured at construction, and an isBusy flag allows only one operation at
 * a time.
 */
namespace ValtaTro.Blocks.Updater
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Security.Cryptography;
    using System.Threading;

    #endregion

    public class ApplicationUpdaterBlock
    {
        /// <summary>
        /// True from the start of CheckUpdatesAsync or DownloadUpdatesAsync until its worker
        /// finishes or CancelAsync runs.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
        }

        public event EventHandler<ProgressChangedEventArgs> CheckUpdatesProgressChanged;

        public event EventHandler<CheckUpdatesCompletedEventArgs> CheckUpdatesCompleted;

        /// <summary>
        /// Forwards subscriptions straight to the downloader, so progress events arrive on whatever
        /// thread the downloader raises them on, not through the captured SynchronizationContext.
        /// </summary>
        public event EventHandler<DownloadUpdatesProgressChangedEventArgs> DownloadUpdatesProgressChanged
        { 
            add { this.updatesDownloader.DownloadUpdatesProgressChanged += value; }
            remove { this.updatesDownloader.DownloadUpdatesProgressChanged -= value; }
        }

        public event EventHandler<DownloadUpdatesCompletedEventArgs> DownloadUpdatesCompleted;

        public ApplicationUpdaterBlock(HashAlgorithm hashAlgorithm, IUpdatesDownloader updatesDownloader, IUpdatesInfoProvider updateInfoProvider)
        {
            if (hashAlgorithm == null) throw new ArgumentNullException("hashAlgorithm");
            if (updatesDownloader == null) throw new ArgumentNullException("updatesDownloader");
            if (updateInfoProvider == null) throw new ArgumentNullException("updateInfoProvider");
            
            this.hashAlgorithm = hashAlgorithm;
            this.updatesDownloader = updatesDownloader;
            this.updateInfoProvider = updateInfoProvider;

            // Captured once here, so results reach handlers on the creating thread when it has a
            // context; when it is null, as in a plain console app, events run on the worker
            // thread.
            this.synchCont = SynchronizationContext.Current;
        }

        /// <summary>
        /// Runs the cancel action registered by the last started operation, then clears the busy
        /// state even if nothing was running.
        /// </summary>
        public void CancelAsync()
        {
            if (cancelMethod != null)
            {
                cancelMethod.Invoke();
                cancelMethod = null;
            }
            this.isBusy = false;
        }

        public void CheckUpdatesAsync(Version currentVersion, string programName)
        {
            RaiseExceptionIfBusy();
            if (currentVersion == null) throw new ArgumentNullException("currentVersion");
            if (programName == null) throw new ArgumentNullException("programName");

            this.programName = programName;
            this.currentVersion = currentVersion;
            // The temp folder name comes from the program name; for example, "Editor" gives a
            // folder named Editor_TempFolder under the system temp path.
            this.tempPath = Path.Combine(Path.GetTempPath(), String.Format("{0}_TempFolder", programName));

            isBusy = true;

            Thread th = new Thread(CheckUpdates);
            // Background, so a pending check never keeps the process alive at exit.
            th.IsBackground = true;
            th.Start();

            // Cancelling aborts the check thread and reports a cancelled completion itself, which
            // is why CheckUpdates ignores ThreadAbortException.
            cancelMethod = () =>
                               {
                                   if (th.IsAlive)
                                   {
                                       try { th.Abort(); }

                                       catch { }
                                   }

                                   OnEventOccured(CheckUpdatesCompleted, new CheckUpdatesCompletedEventArgs(null, true));
                               };
        }

        public void DownloadUpdatesAsync()
        {
            RaiseExceptionIfBusy();
            this.isBusy = true;

            // Cancelling a download is left to the downloader; its completed event then drives the
            // result that DownloadUpdater reports.
            this.cancelMethod = () => updatesDownloader.CancelAsync();

            ThreadPool.QueueUserWorkItem((ob) => DownloadUpdates());
        }

        /// <summary>
        /// Starts the updater only if the file at updaterPath still hashes to the expected value;
        /// the application's base directory is passed as one quoted argument so spaces in the path
        /// don't split it.
        /// </summary>
        public void RunUpdater()
        {
            if (!IsUpdaterAlreadyDownloaded())
                throw new InvalidDataException("Updater hash does not match the expected hash.");

            Process.Start(this.updaterPath, "\"" + AppDomain.CurrentDomain.BaseDirectory + "\"");
        }

        #region Check Updates

        private void CheckUpdates()
        {
            try
            {
                // Progress is coarse: 0 before querying the provider, 50 after it answers, and the
                // completed event stands for the rest.
                OnEventOccured(CheckUpdatesProgressChanged, new ProgressChangedEventArgs(0, null));

                UpdateInfo updateInfo = updateInfoProvider.GetUpdateInfo();

                newVersion = updateInfo.LatestVersion;
                downloadUrl = updateInfo.UpdaterDownloadUrl;
                updaterHash = updateInfo.UpdaterHash;

                // For example, program "Editor" and version 2.1.0 give Editor_2.1.0_updater.exe
                // inside the temp folder.
                updaterPath = Path.Combine(tempPath, String.Format("{0}_{1}_updater.exe", programName, newVersion)); 

                OnEventOccured(CheckUpdatesProgressChanged, new ProgressChangedEventArgs(50, null));

                bool newVersionAvailiable = AreUpdatesAvailable();

                OnEventOccured(CheckUpdatesCompleted, new CheckUpdatesCompletedEventArgs(newVersionAvailiable, newVersion));
            }

            catch (ThreadAbortException)
            { }

            catch (Exception ex)
            { OnEventOccured(CheckUpdatesCompleted, new CheckUpdatesCompletedEventArgs(ex, false)); }

            // Not reached after an abort, because ThreadAbortException is rethrown at the end of
            // its catch; CancelAsync clears the flag in that case.
            isBusy = false;
        }

        private bool AreUpdatesAvailable()
        {
            // True only when the provider reported a greater version, for example current 1.2.0
            // against latest 1.3.0; a null latest version means no update.
            if (newVersion != null && currentVersion.CompareTo(newVersion) < 0) 
                return true;

            return false;
        }

        #endregion

        #region Download Updates

        private void DownloadUpdates()
        {
            try
            {
                // A file already at updaterPath with the expected hash skips the download and is
                // reported with IsUpdaterAlreadyDownloaded set to true.
                if (!IsUpdaterAlreadyDownloaded())
                {
                    CreateTempDir();

                    // Removes a stale or mismatching file first; if it can't be deleted,
                    // updaterPath moves to another free name.
                    DeleteUpdaterIfExists();

                    DownloadUpdater();
                }

                else
                { OnEventOccured(DownloadUpdatesCompleted, new DownloadUpdatesCompletedEventArgs(true)); }
            }

            catch (Exception ex)
            { OnEventOccured(DownloadUpdatesCompleted, new DownloadUpdatesCompletedEventArgs(ex, false));}

            // Reached only after DownloadUpdater returns, and that method waits for the
            // downloader's completion, so the flag covers the whole transfer.
            isBusy = false;
        }

        private bool IsUpdaterAlreadyDownloaded()
        {
            // Compares the hex strings case-insensitively, so an expected hash in lower case still
            // matches the upper-case output of GetDownloadedUpdaterHash.
            return String.Equals(updaterHash, GetDownloadedUpdaterHash(), StringComparison.OrdinalIgnoreCase);
        }

        private string GetDownloadedUpdaterHash()
        {
            if (File.Exists(updaterPath))
            {
                byte[] hash = hashAlgorithm.ComputeHash(File.ReadAllBytes(updaterPath));
                // BitConverter gives upper-case hex separated by dashes; for example, bytes 0xAB,
                // 0x01 become "AB-01" and then "AB01".
                return BitConverter.ToString(hash).Replace("-", "");
            }

            return String.Empty;
        }

        private void DownloadUpdater()
        {
            // Holds this pool thread until the completion handler runs, so DownloadUpdates doesn't
            // clear isBusy while the transfer is still going.
            ManualResetEvent manualEvent = new ManualResetEvent(false);

            // Declared as null first so the lambda can refer to itself when it unsubscribes.
            EventHandler<AsyncCompletedEventArgs> completedHandler = null;
            completedHandler = (sender, e) =>
                                                              {
                                                                  // Unsubscribing on the first completion keeps this
                                                                  // handler from reacting to a later download.
                                                                  updatesDownloader.DownloadUpdatesCompleted -= completedHandler;

                                                                  // Errors and cancellation are passed on as the
                                                                  // downloader reported them, without checking the
                                                                  // file.
                                                                  if (e.Cancelled || e.Error != null)
                                                                  { OnEventOccured(DownloadUpdatesCompleted, new DownloadUpdatesCompletedEventArgs(e.Error, e.Cancelled)); }

                                                                  else
                                                                  {
                                                                      Exception verifyError = null;
                                                                      try
                                                                      {
                                                                          // A finished transfer is still rejected unless its
                                                                          // bytes hash to the expected value; a failure to
                                                                          // read the file is reported the same way.
                                                                          if (!IsUpdaterAlreadyDownloaded())
                                                                              verifyError = new InvalidDataException("Downloaded updater hash does not match the expected hash.");
                                                                      }
                                                                      catch (Exception ex)
                                                                      { verifyError = ex; }

                                                                      if (verifyError != null)
                                                                      { OnEventOccured(DownloadUpdatesCompleted, new DownloadUpdatesCompletedEventArgs(verifyError, false)); }

                                                                      else
                                                                      { OnEventOccured(DownloadUpdatesCompleted, new DownloadUpdatesCompletedEventArgs(false)); }
                                                                  }

                                                                  // Set in every branch once the event is raised,
                                                                  // which releases DownloadUpdater.
                                                                  manualEvent.Set();
                                                              };
            // Subscribing before the download starts means a completion raised right away is not
            // missed.
            updatesDownloader.DownloadUpdatesCompleted += completedHandler;

            updatesDownloader.DownloadUpdatesAsync(downloadUrl, updaterPath);
            manualEvent.WaitOne();
        }

        private void CreateTempDir()
        {
            if (!Directory.Exists(tempPath))
            { Directory.CreateDirectory(tempPath); }
        }

        private void DeleteUpdaterIfExists()
        { 
            DeleteUpdaterIfExists(updaterPath, 0); 
        }

        /// <summary>
        /// Tries to free the updater name. When a delete fails, it moves on to updaterPath plus
        /// "_#1", "_#2" and so on until a name is absent or can be deleted, then appends that
        /// suffix to updaterPath; for example, a locked Editor_2.1.0_updater.exe with no "_#1" file
        /// turns updaterPath into Editor_2.1.0_updater.exe_#1.
        /// </summary>
        private void DeleteUpdaterIfExists(string filePath, int counter)
        {
            if (File.Exists(filePath))
            {
                try { File.Delete(filePath); }

                catch (Exception) 
                { 
                    counter++;
                    // Built from updaterPath rather than filePath, so suffixes are replaced
                    // instead of piling up as "_#1_#2".
                    filePath = String.Format("{0}_#{1}", updaterPath, counter);

                    DeleteUpdaterIfExists(filePath, counter); 
                    return;
                }
            }

            if (counter > 0)
            { updaterPath += String.Format("_#{0}", counter); }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Posts asynchronously when a context was captured, so the worker doesn't wait for
        /// handlers; the handler value is fixed when the caller passes it, so later subscription
        /// changes don't affect this raise.
        /// </summary>
        void OnEventOccured<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            Action invokeMethod = () =>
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

        /// <summary>
        /// Raises the event synchronously on the calling thread, with no marshalling to the
        /// captured context.
        /// </summary>
        void OnEventOccured(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// One flag covers both operations, so a check and a download can't run at the same time.
        /// </summary>
        private void RaiseExceptionIfBusy()
        {
            if (this.isBusy) throw new InvalidOperationException("class doesn't support multiple async operations");
        }

        #endregion

        #region Fields

        private SynchronizationContext synchCont;
        /// <summary>
        /// Replaced by each async start and cleared by CancelAsync after it runs.
        /// </summary>
        private Action cancelMethod = null;
        private readonly HashAlgorithm hashAlgorithm;
        private readonly IUpdatesInfoProvider updateInfoProvider;
        private readonly IUpdatesDownloader updatesDownloader;

        /// <summary>
        /// Set by CheckUpdates from the provider's UpdateInfo.
        /// </summary>
        private Version newVersion;
        private Version currentVersion;

        private bool isBusy;

        private string downloadUrl;
        private string programName;
        private string tempPath;
        private string updaterHash;
        /// <summary>
        /// May gain a "_#n" suffix from DeleteUpdaterIfExists, and RunUpdater then uses that path.
        /// </summary>
        private string updaterPath;

        #endregion
    }
}
