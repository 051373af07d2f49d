/*
 * Immutable result of an update query. The block compares LatestVersion with the running version,
 * downloads from UpdaterDownloadUrl, and accepts the file only if its hex hash matches
 * UpdaterHash, ignoring case.
 */
namespace ValtaTro.Blocks.Updater
{
    #region Using Directives

    using System;

    #endregion

    public class UpdateInfo
    {
        public string UpdaterDownloadUrl { get; private set; }

        public string UpdaterHash { get; private set; }

        public Version LatestVersion { get; private set; }

        public UpdateInfo(string updaterDownloadUrl, string updaterHash, Version latestVersion)
        {
            this.UpdaterDownloadUrl = updaterDownloadUrl;
            this.UpdaterHash = updaterHash;
            this.LatestVersion = latestVersion;
        }
    }
}
