using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel.Configuration;
using System.Text;
using System.Threading;
using ErrorReportingService;
using TelviRo.Business.Components;
using TelviRo.Business.Components.Exceptions;
using TelviRo.Business.Entities.ErrorReporting;
using TelviRo.Business.Entities.Updates;
using ValtaTro.Blocks.Updater;
using Xunit;
using Action = System.Action;

namespace TelviRo.Tests
{
    [Collection("TelviRo files")]
    public class ServicesTests
    {
        /// <summary>
        /// Serves the update feed at the address of updateUrl (TelviRo.Business.Entities.dll.config) and the
        /// updater beside it, on loopback.
        /// </summary>
        private sealed class UpdateServer : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            public string FeedUrl;
            public string UpdaterUrl;
            public string Feed;
            public byte[] Updater;
            public string LastQuery;

            public UpdateServer()
            {
                // The provider opens the config beside the dll in the current folder.
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                FeedUrl = ConfigurationManager.OpenExeConfiguration("TelviRo.Business.Entities.dll").AppSettings.Settings["updateUrl"].Value;
                UpdaterUrl = FeedUrl.Substring(0, FeedUrl.LastIndexOf('/') + 1) + "updater.exe";
                listener.Prefixes.Add(FeedUrl.Substring(0, FeedUrl.LastIndexOf('/') + 1));
                listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        var context = listener.GetContext();
                        var body = context.Request.Url.AbsolutePath.EndsWith("updater.exe") ? Updater : Encoding.UTF8.GetBytes(Feed);
                        if (context.Request.Url.AbsolutePath.EndsWith("updater.exe"))
                            LastQuery = context.Request.Url.Query;
                        context.Response.ContentLength64 = body.Length;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            }

            public void Dispose()
            {
                listener.Close();
            }
        }

        private static T Wait<T>(System.Action<EventHandler<T>> subscribe, Action start) where T : EventArgs
        {
            T result = null;
            var done = new ManualResetEvent(false);
            subscribe((sender, e) => { result = e; done.Set(); });
            start();
            Assert.True(done.WaitOne(30000), "no answer in time");
            return result;
        }

        private static ApplicationUpdaterBlock NewUpdater()
        {
            // Events are posted to another thread, as the window's context does.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            return new ApplicationUpdaterBlock(new SHA256Managed(), new TelviRoUpdatesDownloader(), new TelviRoUpdatesInfoProvider());
        }

        private static string Feed(string version, string url, string sha256)
        {
            return string.Format("<app><version>{0}</version><url>{1}</url><sha256>{2}</sha256></app>", version, url, sha256);
        }

        [Fact]
        public void ChecksForAnUpdateAndDownloadsTheUpdater()
        {
            using (var server = new UpdateServer())
            {
                server.Updater = Encoding.UTF8.GetBytes("updater " + Guid.NewGuid());
                var hash = BitConverter.ToString(new SHA256Managed().ComputeHash(server.Updater)).Replace("-", "").ToLowerInvariant();
                server.Feed = Feed("99.1.0.0", server.UpdaterUrl, hash);
                var updater = NewUpdater();
                var program = "TelviRoTests" + Guid.NewGuid().ToString("N");

                var check = Wait<CheckUpdatesCompletedEventArgs>(h => updater.CheckUpdatesCompleted += h, () => updater.CheckUpdatesAsync(new Version(1, 0), program));
                Assert.Null(check.Error);
                Assert.True(check.UpdatesAvailable);
                Assert.Equal(new Version(99, 1, 0, 0), check.LatestVersion);
                // The block frees itself just after it posts the check's answer; the user's click on Yes comes later.
                Assert.True(SpinWait.SpinUntil(() => !updater.IsBusy, 30000));

                var download = Wait<DownloadUpdatesCompletedEventArgs>(h => updater.DownloadUpdatesCompleted += h, () => updater.DownloadUpdatesAsync());
                Assert.True(download.Error == null, download.Error?.ToString());
                var path = Path.Combine(Path.GetTempPath(), program + "_TempFolder", program + "_99.1.0.0_updater.exe");
                Assert.Equal(server.Updater, File.ReadAllBytes(path));
                Assert.StartsWith("?name=TelviRo&currentProgramVersion=", server.LastQuery);
                Directory.Delete(Path.GetDirectoryName(path), true);
            }
        }

        [Fact]
        public void RefusesAnUpdaterWhoseHashIsWrong()
        {
            using (var server = new UpdateServer())
            {
                server.Updater = Encoding.UTF8.GetBytes("tampered updater");
                server.Feed = Feed("99.2.0.0", server.UpdaterUrl, new string('0', 64));
                var updater = NewUpdater();
                var program = "TelviRoTests" + Guid.NewGuid().ToString("N");

                Wait<CheckUpdatesCompletedEventArgs>(h => updater.CheckUpdatesCompleted += h, () => updater.CheckUpdatesAsync(new Version(1, 0), program));
                // The block frees itself just after it posts the check's answer; the user's click on Yes comes later.
                Assert.True(SpinWait.SpinUntil(() => !updater.IsBusy, 30000));
                var download = Wait<DownloadUpdatesCompletedEventArgs>(h => updater.DownloadUpdatesCompleted += h, () => updater.DownloadUpdatesAsync());

                Assert.IsType<InvalidDataException>(download.Error);
                Assert.Throws<InvalidDataException>(() => updater.RunUpdater());
                Directory.Delete(Path.Combine(Path.GetTempPath(), program + "_TempFolder"), true);
            }
        }

        [Fact]
        public void ACorruptFeedIsReportedThroughTheUpdatePolicy()
        {
            using (var server = new UpdateServer())
            {
                server.Feed = "<app><version>99.3.0.0</version></app>";
                var updater = NewUpdater();

                var check = Wait<CheckUpdatesCompletedEventArgs>(h => updater.CheckUpdatesCompleted += h, () => updater.CheckUpdatesAsync(new Version(1, 0), "TelviRoTests"));
                Exception shown;
                HandleExceptions.UpdatePolicy(check.Error, out shown);

                Assert.StartsWith("Loading xml file contains corrupted data:", shown.Message);
            }
        }

        [Fact]
        public void SendsAnErrorReportToTheService()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            var client = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            var folder = Path.Combine(Path.GetTempPath(), "TelviRoReports" + Guid.NewGuid().ToString("N"));
            var service = new ErrorReportingServiceHost(client.Endpoints[0].Address.ToString(), folder);
            service.Start();
            try
            {
                Exception error;
                try { throw new InvalidOperationException("Hero file is locked"); }
                catch (Exception ex) { error = ex; }
                var component = new ErrorReportComponent();

                var sent = Wait<ReportErrorCompletedEventArgs>(h => component.ReportErrorCompleted += h, () => component.ReportErrorAsync(error, "while saving"));

                Assert.Null(sent.Error);
                Assert.True(sent.Result);
                var report = File.ReadAllText(Directory.GetFiles(folder).Single());
                Assert.Contains("program: TelviRo v", report);
                Assert.Contains("exceptionMessage: Hero file is locked", report);
                Assert.Contains("stackTrace:   at TelviRo.Tests.ServicesTests.SendsAnErrorReportToTheService", report);
                Assert.Contains("additionalInfo: while saving", report);
            }
            finally
            {
                service.Stop();
                Directory.Delete(folder, true);
            }
        }
    }
}
