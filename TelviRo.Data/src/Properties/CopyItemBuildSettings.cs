using System.Configuration;

namespace TelviRo.Data.Properties
{
    /// <summary>
    /// User settings of the program, kept per user and upgraded from the previous version at start.
    /// </summary>
    public sealed class CopyItemBuildSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so its values can be read and written from several
        /// threads. Every caller shares this one instance through Default.
        /// </summary>
        private static readonly CopyItemBuildSettings defaultInstance = (CopyItemBuildSettings)Synchronized(new CopyItemBuildSettings());

        public static CopyItemBuildSettings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// A default applies until a value is saved for the current user. Upgrade can replace it
        /// with the value from the previous version.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("[")]
        public string StartBracket
        {
            get { return (string)this["StartBracket"]; }
            set { this["StartBracket"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("]")]
        public string EndBracket
        {
            get { return (string)this["EndBracket"]; }
            set { this["EndBracket"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("img")]
        public string SyntaxWord
        {
            get { return (string)this["SyntaxWord"]; }
            set { this["SyntaxWord"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue(",")]
        public string Separator
        {
            get { return (string)this["Separator"]; }
            set { this["Separator"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Horizontal")]
        public string Orientation
        {
            get { return (string)this["Orientation"]; }
            set { this["Orientation"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Image")]
        public string CopyAs
        {
            get { return (string)this["CopyAs"]; }
            set { this["CopyAs"] = value; }
        }

        /// <summary>
        /// The default text is converted to bool when the setting is first read.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Numerate
        {
            get { return (bool)this["Numerate"]; }
            set { this["Numerate"] = value; }
        }
    }
}
