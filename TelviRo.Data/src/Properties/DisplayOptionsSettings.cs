using System.Configuration;

namespace TelviRo.Data.Properties
{
    /// <summary>
    /// User settings of the program, kept per user and upgraded from the previous version at start.
    /// </summary>
    public sealed class DisplayOptionsSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Every caller shares this synchronized instance through Default.
        /// </summary>
        private static readonly DisplayOptionsSettings defaultInstance = (DisplayOptionsSettings)Synchronized(new DisplayOptionsSettings());

        public static DisplayOptionsSettings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// By default only ShowAll is true and the other Show flags are false. Each flag is stored
        /// on its own, so nothing here keeps them consistent with each other.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowAll
        {
            get { return (bool)this["ShowAll"]; }
            set { this["ShowAll"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShowCore
        {
            get { return (bool)this["ShowCore"]; }
            set { this["ShowCore"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShowAfterwards
        {
            get { return (bool)this["ShowAfterwards"]; }
            set { this["ShowAfterwards"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShowOptional
        {
            get { return (bool)this["ShowOptional"]; }
            set { this["ShowOptional"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShowCustom
        {
            get { return (bool)this["ShowCustom"]; }
            set { this["ShowCustom"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string CustomTypes
        {
            get { return (string)this["CustomTypes"]; }
            set { this["CustomTypes"] = value; }
        }
    }
}
