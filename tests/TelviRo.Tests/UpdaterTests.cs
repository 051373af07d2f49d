using System;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using ValtaTro.Blocks.Updater;
using Xunit;

namespace TelviRo.Tests
{
    public class UpdaterTests
    {
        class FakeInfoProvider : IUpdatesInfoProvider
        {
            public UpdateInfo Info;
            public UpdateInfo GetUpdateInfo() { return Info; }
        }

        /// <summary>Writes the given bytes where the block asks, or waits to be cancelled.</summary>
        class FakeDownloader : IUpdatesDownloader
        {
            public byte[] Content;
            public bool WaitForCancel;
            public event EventHandler<DownloadUpdatesProgressChangedEventArgs> DownloadUpdatesProgressChanged { add { } remove { } }
            public event EventHandler<AsyncCompletedEventArgs> DownloadUpdatesCompleted;
            public bool IsBusy { get; set; }

            public void DownloadUpdatesAsync(string downloadUrl, string updaterPath)
            {
                if (WaitForCancel) return;
                File.WriteAllBytes(updaterPath, Content);
                DownloadUpdatesCompleted(this, new AsyncCompletedEventArgs(null, false, null));
            }

            public void CancelAsync()
            {
                DownloadUpdatesCompleted(this, new AsyncCompletedEventArgs(null, true, null));
            }
        }

        static readonly byte[] Updater = Encoding.ASCII.GetBytes("updater program");

        static string Sha256(byte[] data)
        {
            using (var sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(data)).Replace("-", "").ToLowerInvariant();
        }

        static ApplicationUpdaterBlock Block(FakeDownloader downloader, string hash, string version)
        {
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
            SpinWait.SpinUntil(() => !block.IsBusy, 10000);
            block.DownloadUpdatesAsync();
            if (cancel)
            {
                Thread.Sleep(200);
                block.CancelAsync();
            }
            Assert.True(done.WaitOne(10000));
            return result;
        }

        [Fact]
        public void Check_ReportsOnlyAStrictlyNewerVersion()
        {
            var newer = Check(Block(new FakeDownloader(), "", "1.2.0.0"), "1.1.0.0");
            Assert.True(newer.UpdatesAvailable);
            Assert.Equal(new Version("1.2.0.0"), newer.LatestVersion);

            Assert.False(Check(Block(new FakeDownloader(), "", "1.2.0.0"), "1.2.0.0").UpdatesAvailable);
            Assert.False(Check(Block(new FakeDownloader(), "", "1.0.0.0"), "1.2.0.0").UpdatesAvailable);
        }

        [Fact]
        public void Download_KeepsAFileWhoseHashMatches_AndRefusesOneThatDiffers()
        {
            var good = Block(new FakeDownloader { Content = Updater }, Sha256(Updater), "2.0.0.0");
            Check(good, "1.0.0.0");
            var ok = Download(good);
            Assert.Null(ok.Error);
            Assert.False(ok.Cancelled);

            var tampered = Block(new FakeDownloader { Content = Encoding.ASCII.GetBytes("something else") }, Sha256(Updater), "2.0.0.0");
            Check(tampered, "1.0.0.0");
            var refused = Download(tampered);
            Assert.IsType<InvalidDataException>(refused.Error);
            Assert.Throws<InvalidDataException>(() => tampered.RunUpdater());
        }

        [Fact]
        public void CancelAsync_StopsTheDownloadAndFreesTheBlock()
        {
            var block = Block(new FakeDownloader { WaitForCancel = true }, Sha256(Updater), "2.0.0.0");
            Check(block, "1.0.0.0");
            var cancelled = Download(block, cancel: true);
            Assert.True(cancelled.Cancelled);
            Assert.False(block.IsBusy);
        }

        [Fact]
        public void SecondOperation_WhileBusy_IsRefused()
        {
            var block = Block(new FakeDownloader { WaitForCancel = true }, Sha256(Updater), "2.0.0.0");
            Check(block, "1.0.0.0");
            SpinWait.SpinUntil(() => !block.IsBusy, 10000);
            block.DownloadUpdatesAsync();
            Assert.Throws<InvalidOperationException>(() => block.CheckUpdatesAsync(new Version("1.0"), "x"));
            block.CancelAsync();
        }
    }
}
