/*
 * Carries the result of an update check: whether a newer version exists and which version it is,
 * or else an error or cancellation. The getters call RaiseExceptionIfNecessary, so reading them
 * after a failed or cancelled check throws instead of returning default values.
 */
namespace ValtaTro.Blocks.Updater
{
    #region Using Directives

    using System;
    using System.ComponentModel;

    #endregion

    public class CheckUpdatesCompletedEventArgs : AsyncCompletedEventArgs
    {
        public bool UpdatesAvailable
        {
            get { RaiseExceptionIfNecessary(); return this.updatesAvailable; }
        }

        public Version LatestVersion
        {
            get { RaiseExceptionIfNecessary(); return this.latestVersion; }
        }

        private readonly bool updatesAvailable;
        private readonly Version latestVersion;

        public CheckUpdatesCompletedEventArgs(bool available, Version latestVersion)
            : base(null, false, null)
        {
            this.updatesAvailable = available;
            this.latestVersion = latestVersion;
        }

        public CheckUpdatesCompletedEventArgs(Exception ex, bool cancelled)
            : base(ex, cancelled, null)
        { }
    }
}
