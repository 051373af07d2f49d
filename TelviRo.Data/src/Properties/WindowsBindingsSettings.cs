using System.Configuration;
using ValtaTro.Utilities.Helpers.KeyBindings;

namespace TelviRo.Data.Properties
{
    /// <summary>
    /// User settings of the program, kept per user and upgraded from the previous version at start.
    /// </summary>
    public sealed class WindowsBindingsSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Every caller shares this synchronized instance through Default.
        /// </summary>
        private static readonly WindowsBindingsSettings defaultInstance = (WindowsBindingsSettings)Synchronized(new WindowsBindingsSettings());

        public static WindowsBindingsSettings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Each default is text in four parts split by semicolons. It is turned into a
        /// SerializableKeyGesture when the setting is first read, so it must stay in the form that
        /// type accepts.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("D1;Control;WindowMain;Show Sentinel")]
        public SerializableKeyGesture ShowSentinel
        {
            get { return (SerializableKeyGesture)this["ShowSentinel"]; }
            set { this["ShowSentinel"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("D2;Control;WindowMain;Show Scourge")]
        public SerializableKeyGesture ShowScourge
        {
            get { return (SerializableKeyGesture)this["ShowScourge"]; }
            set { this["ShowScourge"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("D3;Control;WindowMain;Show Neutral")]
        public SerializableKeyGesture ShowNeutral
        {
            get { return (SerializableKeyGesture)this["ShowNeutral"]; }
            set { this["ShowNeutral"] = value; }
        }

        /// <summary>
        /// F5 and F1 use None as the modifier, unlike the other defaults, which use Control.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("F5;None;WindowMain;Refresh build")]
        public SerializableKeyGesture Refresh
        {
            get { return (SerializableKeyGesture)this["Refresh"]; }
            set { this["Refresh"] = value; }
        }

        /// <summary>
        /// Changing a default only affects users with no saved value. Upgrade carries a saved
        /// gesture over from the previous version.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("E;Control;WindowMain;Edit build")]
        public SerializableKeyGesture ShowEditWindow
        {
            get { return (SerializableKeyGesture)this["ShowEditWindow"]; }
            set { this["ShowEditWindow"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("N;Control;WindowMain;New build")]
        public SerializableKeyGesture AddNewBuild
        {
            get { return (SerializableKeyGesture)this["AddNewBuild"]; }
            set { this["AddNewBuild"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("P;Control;WindowMain;Print build")]
        public SerializableKeyGesture ShowPrintWindow
        {
            get { return (SerializableKeyGesture)this["ShowPrintWindow"]; }
            set { this["ShowPrintWindow"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("O;Control;WindowMain;Options")]
        public SerializableKeyGesture ShowOptionsWindow
        {
            get { return (SerializableKeyGesture)this["ShowOptionsWindow"]; }
            set { this["ShowOptionsWindow"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("F1;None;WindowMain;Help")]
        public SerializableKeyGesture Help
        {
            get { return (SerializableKeyGesture)this["Help"]; }
            set { this["Help"] = value; }
        }
    }
}
