using System.Configuration;

namespace TelviRo.Data.Properties
{
    /// <summary>
    /// User settings of the program, kept per user and upgraded from the previous version at start.
    /// </summary>
    public sealed class ItemsCollectionControlSettings : ApplicationSettingsBase
    {
        private static readonly ItemsCollectionControlSettings defaultInstance = (ItemsCollectionControlSettings)Synchronized(new ItemsCollectionControlSettings());

        public static ItemsCollectionControlSettings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SelectedVendor
        {
            get { return (string)this["SelectedVendor"]; }
            set { this["SelectedVendor"] = value; }
        }
    }
}
