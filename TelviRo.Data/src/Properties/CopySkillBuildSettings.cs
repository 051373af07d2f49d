using System.Configuration;

namespace TelviRo.Data.Properties
{
    /// <summary>
    /// User settings of the program, kept per user and upgraded from the previous version at start.
    /// </summary>
    public sealed class CopySkillBuildSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Every caller shares this synchronized instance through Default.
        /// </summary>
        private static readonly CopySkillBuildSettings defaultInstance = (CopySkillBuildSettings)Synchronized(new CopySkillBuildSettings());

        public static CopySkillBuildSettings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The default differs from the item build settings, which use "img". Each group keeps its
        /// own values.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Level")]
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
        [DefaultSettingValue("Vertical")]
        public string Orientation
        {
            get { return (string)this["Orientation"]; }
            set { this["Orientation"] = value; }
        }

        /// <summary>
        /// This defaults to true, while the item build group defaults to false.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool Numerate
        {
            get { return (bool)this["Numerate"]; }
            set { this["Numerate"] = value; }
        }
    }
}
