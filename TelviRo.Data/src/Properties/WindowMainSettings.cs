using System.Configuration;

namespace TelviRo.Data.Properties
{
    /// <summary>
    /// User settings of the program, kept per user and upgraded from the previous version at start.
    /// </summary>
    public sealed class WindowMainSettings : ApplicationSettingsBase
    {
        private static readonly WindowMainSettings defaultInstance = (WindowMainSettings)Synchronized(new WindowMainSettings());

        public static WindowMainSettings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ManuGridExpanded
        {
            get { return (bool)this["ManuGridExpanded"]; }
            set { this["ManuGridExpanded"] = value; }
        }
    }
}
