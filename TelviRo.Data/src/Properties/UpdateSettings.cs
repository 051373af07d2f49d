using System.Configuration;

namespace TelviRo.Data.Properties
{
    /// <summary>
    /// User settings of the program, kept per user and upgraded from the previous version at start.
    /// </summary>
    public sealed class UpdateSettings : ApplicationSettingsBase
    {
        private static readonly UpdateSettings defaultInstance = (UpdateSettings)Synchronized(new UpdateSettings());

        public static UpdateSettings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UpgradeSettings
        {
            get { return (bool)this["UpgradeSettings"]; }
            set { this["UpgradeSettings"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool CheckAtStartup
        {
            get { return (bool)this["CheckAtStartup"]; }
            set { this["CheckAtStartup"] = value; }
        }
    }
}
