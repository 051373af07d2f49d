using System.Configuration;
using System.Windows;

namespace TelviRo.Data.Properties
{
    /// <summary>
    /// User settings of the program, kept per user and upgraded from the previous version at start.
    /// </summary>
    public sealed class WindowsPositionSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Every caller shares this synchronized instance through Default.
        /// </summary>
        private static readonly WindowsPositionSettings defaultInstance = (WindowsPositionSettings)Synchronized(new WindowsPositionSettings());

        public static WindowsPositionSettings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// "Empty" converts to Rect.Empty, whose size is negative infinity. Test IsEmpty before
        /// using the value as window bounds.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Empty")]
        public Rect WindowMainPosition
        {
            get { return (Rect)this["WindowMainPosition"]; }
            set { this["WindowMainPosition"] = value; }
        }

        /// <summary>
        /// The default text converts to WindowState.Normal through the enum's type converter.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Normal")]
        public WindowState WindowMainState
        {
            get { return (WindowState)this["WindowMainState"]; }
            set { this["WindowMainState"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Empty")]
        public Rect WindowEditPosition
        {
            get { return (Rect)this["WindowEditPosition"]; }
            set { this["WindowEditPosition"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Normal")]
        public WindowState WindowEditState
        {
            get { return (WindowState)this["WindowEditState"]; }
            set { this["WindowEditState"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Empty")]
        public Rect WindowOptionsPosition
        {
            get { return (Rect)this["WindowOptionsPosition"]; }
            set { this["WindowOptionsPosition"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Normal")]
        public WindowState WindowOptionsState
        {
            get { return (WindowState)this["WindowOptionsState"]; }
            set { this["WindowOptionsState"] = value; }
        }
    }
}
