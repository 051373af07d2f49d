/*
 * Checks a remote XML manifest for a newer version, then downloads an updater executable into a
 * Temp folder under the application's base directory, reporting progress and outcome through
 * events. CheckUpdates and DownloadUpdates each queue their work on the thread pool and return at
 * once, so every event is raised on a pool thread. Check stores the manifest's version, download
 * URL and SHA-256 in fields that Download later reads, so a check must finish before a download
 * starts. Download skips fetching when the file already on disk matches the expected hash, and
 * RunUpdater launches that same file. Errors caught while reading the manifest or downloading
 * become messages on UpdateCanceled.
 */
using System;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Resources;
using System.Xml;
using System.Text;
using System.Configuration;
using System.Threading;

namespace UpdaterLib
{
    public class Updater
    {
        /// <summary>
        /// Reset to false when each check starts, so it reads false while a check is still running.
        /// </summary>
        public bool UpdatesAvailable { 
            get { return _updatesAvailable; }
        }
        /// <summary>
        /// The three manifest fields are not cleared between checks, so a manifest missing an
        /// element leaves the previous value in place.
        /// </summary>
        private Version _newVersion;
        private Version _currentVersion;
        private bool _updatesAvailable;
        private string _downloadUrl;
        private string _hash;

        /// <summary>
        /// Handlers run on thread-pool threads, so UI code must marshal back to its own thread.
        /// </summary>
        public event Action UpdateCheckCompleted;
        public event EventHandler<DownloadProgressEventArgs> DownloadProgressChanged;
        public event EventHandler<CancelUpdateEventArgs> UpdateCanceled;
        public event Action DownloadCompleted;


        public Updater()
        { }

        /// <summary>
        /// The result arrives through UpdateCheckCompleted, after which UpdatesAvailable can be
        /// read; currentVersion must not be null.
        /// </summary>
        public void CheckUpdates(Version currentVersion)
        {
            ThreadPool.QueueUserWorkItem((ob) =>
            {
                Check(currentVersion);
            });
        }

        /// <summary>
        /// Relies on _hash, _downloadUrl and _currentVersion set by an earlier check.
        /// </summary>
        public void DownloadUpdates()
        {
            ThreadPool.QueueUserWorkItem((ob) => {
                Download();
            });
        }

        public void RunUpdater()
        {
            // The same Temp/Updater.exe path that DownloadUpdate writes and
            // GetHashOfCurrentUpdater reads.
            string updaterFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp/Updater.exe");
            if (File.Exists(updaterFile))
            {
                Process.Start(updaterFile);
            }
            else
            {
                OnUpdateCanceled("Updater not found. Please download update again.");
            }
        }

        private void Check(Version currentVersion)
        {
            this._updatesAvailable = false;
            this._currentVersion = currentVersion;
            // CompareVersions still runs after a failed manifest read, so UpdateCanceled can be
            // followed by UpdateCheckCompleted.
            DownloadXml();
            CompareVersions();
        }

        private void DownloadXml()
        {
            try {
                // Opens the configuration file belonging to UpdaterLib.dll
                // (UpdaterLib.dll.config); a missing updateUrl key throws, and the outer catch
                // reports it.
                var configFile = ConfigurationManager.OpenExeConfiguration("UpdaterLib.dll");
                var updateUrl = configFile.AppSettings.Settings["updateUrl"].Value;
                string elementName = "";

                try {
                    using (XmlTextReader reader = new XmlTextReader(updateUrl))
                    {
                        // With no resolver, external DTDs and entities referenced by the manifest
                        // are not fetched.
                        reader.XmlResolver = null;
                        reader.MoveToContent();
                        // Only a root element named app is scanned; any other root leaves the
                        // fields unchanged.
                        if (reader.NodeType == XmlNodeType.Element & reader.Name == "app")
                        {
                            // Flat scan that remembers the last element name and assigns the next
                            // text node, so <version>1.3.0</version> sets _newVersion to 1.3.0 at
                            // any depth under app.
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                    elementName = reader.Name;
                                else
                                {
                                    if (reader.NodeType == XmlNodeType.Text && reader.HasValue)
                                    {
                                        switch (elementName)
                                        {
                                            case "version":
                                                // Malformed version text throws here and is reported
                                                // by the inner catch.
                                                this._newVersion = new Version(reader.Value);
                                                break;
                                            case "url":
                                                this._downloadUrl = reader.Value;
                                                break;
                                            case "sha256":
                                                this._hash = reader.Value;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex) {
                    OnUpdateCanceled(String.Format("Error occured while parsing xml file: \n{0}", ex.Message));
                }
            }
            catch (Exception e) {
                OnUpdateCanceled(String.Format("Error occured while preparing to check updates: \n{0}", e.Message));
            }
        }

        private void CompareVersions()
        {
            // The non-short-circuit & still calls CompareTo when _newVersion is null; any Version
            // compares greater than null, so the test is false. For current 1.2.0 and new 1.3.0,
            // CompareTo gives -1 and an update is flagged.
            if (this._newVersion != null & _currentVersion.CompareTo(_newVersion) < 0)
            {
                this._updatesAvailable = true;
            }

            OnUpdateCheckCompleted();
        }

        /// <summary>
        /// Returns the uppercase hex SHA-256 (64 characters) of Temp\Updater.exe, or an empty
        /// string when the file is missing or reading fails.
        /// </summary>
        private string GetHashOfCurrentUpdater()
        {
            var sb = new StringBuilder();
            string updaterPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp\\Updater.exe");
            if (File.Exists(updaterPath))
            {
                try {
                    FileStream stream = new FileStream(updaterPath, FileMode.Open, FileAccess.Read);
                    BinaryReader reader = new BinaryReader(stream);
                    
                    // Reads the whole file into memory, and the int cast caps the length at 2 GB.
                    byte[] bytes = reader.ReadBytes((int)stream.Length);
                    
                    reader.Close();
                    stream.Close();

                    SHA256Managed updaterSha256 = new SHA256Managed();
                    byte[] shaBytes = updaterSha256.ComputeHash(bytes);
                    foreach (var item in shaBytes)
                    {
                        sb.Append(String.Format("{0:X2}", item));
                    }

                }
                catch { } 
            }

            return sb.ToString();
        }

        private void Download()
        {
            // This first comparison is case-sensitive and untrimmed, so a lowercase manifest hash
            // never matches the uppercase computed one and forces a fresh download.
            if (String.Compare(this._hash, GetHashOfCurrentUpdater()) != 0)
            {

                // Empties Temp before the new file is written.
                CreateTempDir();
                DownloadUpdate();

                // A mismatch here ends without DownloadCompleted; DownloadUpdate has already
                // raised UpdateCanceled for it.
                if (String.IsNullOrEmpty(this._hash) ||
                    !String.Equals(this._hash.Trim(), GetHashOfCurrentUpdater(), StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

            }

            OnDownloadCompleted();
        }

        private void DownloadUpdate() {
            using (WebClient client = new WebClient())
            {
                Stream stream = null;
                Stream outputStream = null;
                
                // Appends to the field itself, so each download lengthens _downloadUrl; the &
                // joins a query string the manifest URL already carries.
                _downloadUrl = _downloadUrl + String.Format("&currentProgramVersion={0}", _currentVersion.ToString());
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_downloadUrl);
                    request.Credentials = CredentialCache.DefaultCredentials;

                    // This response is used only for ContentLength, which is -1 when the server
                    // sends no length; the body comes from a second request through WebClient.
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                    long totalBytes = response.ContentLength;

                    stream = client.OpenRead(_downloadUrl);
                    string updaterPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp/Updater.exe");
                    outputStream = new FileStream(updaterPath, FileMode.Create, FileAccess.Write);


                    long bytesRead = 0;
                    int readCount = 0;
                    byte[] buffer = new byte[2048];

                    DateTime startTime = DateTime.Now;

                    while ((readCount = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        outputStream.Write(buffer, 0, readCount);
                        bytesRead += readCount;
                        TimeSpan timeTaken = DateTime.Now - startTime;
                        // Elapsed time is truncated to whole seconds and floored at 1, so the
                        // first second cannot divide by zero.
                        int seconds = (int)timeTaken.TotalSeconds == 0 ? 1 : (int)timeTaken.TotalSeconds; //avoid 0! exception
                        // Integer division throughout: 5,000,000 bytes after 4 s gives 1,250,000 /
                        // 1024 = 1220 KB/s.
                        double transferRate = bytesRead / seconds / 1024;

                        OnDownloadProgressChanged(new DownloadProgressEventArgs(bytesRead, totalBytes, transferRate));
                    }

                    // Closing first flushes the file so it can be hashed, and setting the variable
                    // to null stops finally from closing it again.
                    outputStream.Close();
                    outputStream = null;

                    if (String.IsNullOrEmpty(this._hash) ||
                        !String.Equals(this._hash.Trim(), GetHashOfCurrentUpdater(), StringComparison.OrdinalIgnoreCase))
                    {
                        // A mismatched or hashless download is deleted so RunUpdater cannot start
                        // it.
                        File.Delete(updaterPath);
                        OnUpdateCanceled("Downloaded update does not match the expected checksum. Please download update again.");
                    }

                }
                catch (Exception e)
                {
                    OnUpdateCanceled(String.Format("Error occured while downloading update: \n{0}", e.Message));
                }
                finally {
                    if (stream != null) stream.Close();
                    if (outputStream != null) outputStream.Close();
                }
            }
        }

        /// <summary>
        /// An existing Temp folder is reused: its files are deleted but its subdirectories stay.
        /// </summary>
        private void CreateTempDir()
        {
            string updaterDirPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp");
            if (!Directory.Exists(updaterDirPath))
            {
                Directory.CreateDirectory(updaterDirPath);
            }
            else
            {
                DeleteAllInDirectory(updaterDirPath);
            }
        }

        /// <summary>
        /// Recurses into subdirectories and deletes only files; files that fail to delete, such as
        /// locked ones, are skipped silently.
        /// </summary>
        private void DeleteAllInDirectory(string dirPath) {
            string[] files = Directory.GetFiles(dirPath);
            string[] dirs = Directory.GetDirectories(dirPath);

            foreach (var file in files)
            {
                try{
                    File.Delete(file);
                } catch { }
            }

            foreach (var dir in dirs)
            {
                DeleteAllInDirectory(dir);
            }
        }

        /// <summary>
        /// Handlers run on the calling thread-pool thread.
        /// </summary>
        private void OnUpdateCheckCompleted()
        {
            if (UpdateCheckCompleted != null) UpdateCheckCompleted();
        }

        private void OnDownloadProgressChanged(DownloadProgressEventArgs e)
        {
            if (DownloadProgressChanged != null) DownloadProgressChanged(this, e); 
        }

        private void OnDownloadCompleted()
        {
            if (DownloadCompleted != null) DownloadCompleted();
        }

        private void OnUpdateCanceled(string message)
        {
            if(UpdateCanceled != null)
                UpdateCanceled(this, new CancelUpdateEventArgs(message));
        }
    }
}
