using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Threading;
using ValtaTro.Blocks.Updater;
using Xunit;

namespace TelviRo.Tests
{
    public class UpdaterTests
    {
        /// <summary>
        /// Hands the block fixed update information without any network access.
        /// </summary>
        class FakeInfoProvider : IUpdatesInfoProvider
        {
            public UpdateInfo Info;
            public UpdateInfo GetUpdateInfo() { return Info; }
        }

        /// <summary>Waits to be cancelled.</summary>
        class FakeDownloader : IUpdatesDownloader
        {
            /// <summary>
            /// Set on the block's thread and read by the test through SpinUntil.
            /// </summary>
            public volatile bool Started;
            /// <summary>
            /// Progress is never raised.
            /// </summary>
            public event EventHandler<DownloadUpdatesProgressChangedEventArgs> DownloadUpdatesProgressChanged { add { } remove { } }
            public event EventHandler<AsyncCompletedEventArgs> DownloadUpdatesCompleted;
            public bool IsBusy { get; set; }

            public void DownloadUpdatesAsync(string downloadUrl, string updaterPath)
            {
                Started = true;
            }

            public void CancelAsync()
            {
                // Completes as cancelled, on the caller's thread.
                DownloadUpdatesCompleted(this, new AsyncCompletedEventArgs(null, true, null));
            }
        }

        static ApplicationUpdaterBlock Block(FakeDownloader downloader, string hash, string version)
        {
            // The URL is never fetched, because the downloader is a fake.
            var provider = new FakeInfoProvider { Info = new UpdateInfo("http://127.0.0.1/updater.exe", hash, new Version(version)) };
            return new ApplicationUpdaterBlock(SHA256.Create(), downloader, provider);
        }

        static CheckUpdatesCompletedEventArgs Check(ApplicationUpdaterBlock block, string current)
        {
            CheckUpdatesCompletedEventArgs result = null;
            var done = new ManualResetEvent(false);
            block.CheckUpdatesCompleted += (s, e) => { result = e; done.Set(); };
            block.CheckUpdatesAsync(new Version(current), "UpdaterTests" + Guid.NewGuid().ToString("N"));
            Assert.True(done.WaitOne(10000));
            return result;
        }

        static DownloadUpdatesCompletedEventArgs Download(ApplicationUpdaterBlock block, bool cancel = false)
        {
            DownloadUpdatesCompletedEventArgs result = null;
            var done = new ManualResetEvent(false);
            block.DownloadUpdatesCompleted += (s, e) => { result = e; done.Set(); };
            // The block refuses a new operation while busy, so wait for the check to release it.
            SpinWait.SpinUntil(() => !block.IsBusy, 10000);
            block.DownloadUpdatesAsync();
            if (cancel)
            {
                // Gives the block time to hand the download to the downloader before cancelling.
                Thread.Sleep(200);
                block.CancelAsync();
            }
            Assert.True(done.WaitOne(10000));
            return result;
        }

        [Fact]
        public void Check_ReportsOnlyAStrictlyNewerVersion()
        {
            // The hash is unused when only checking.
            var newer = Check(Block(new FakeDownloader(), "", "1.2.0.0"), "1.1.0.0");
            Assert.True(newer.UpdatesAvailable);
            Assert.Equal(new Version("1.2.0.0"), newer.LatestVersion);

            // An equal or older version offers no update.
            Assert.False(Check(Block(new FakeDownloader(), "", "1.2.0.0"), "1.2.0.0").UpdatesAvailable);
            Assert.False(Check(Block(new FakeDownloader(), "", "1.0.0.0"), "1.2.0.0").UpdatesAvailable);
        }

        [Fact]
        public void CancelAsync_StopsTheDownloadAndFreesTheBlock()
        {
            var block = Block(new FakeDownloader(), new string('0', 64), "2.0.0.0");
            Check(block, "1.0.0.0");
            var cancelled = Download(block, cancel: true);
            Assert.True(cancelled.Cancelled);
            Assert.False(block.IsBusy);
        }

        [Fact]
        public void SecondOperation_WhileBusy_IsRefused()
        {
            var downloader = new FakeDownloader();
            var block = Block(downloader, new string('0', 64), "2.0.0.0");
            Check(block, "1.0.0.0");
            SpinWait.SpinUntil(() => !block.IsBusy, 10000);
            block.DownloadUpdatesAsync();
            Assert.Throws<InvalidOperationException>(() => block.CheckUpdatesAsync(new Version("1.0"), "x"));
            // Cancels only once the download has started, so the block is not left busy.
            SpinWait.SpinUntil(() => downloader.Started, 10000);
            block.CancelAsync();
        }
    }
}
