using System.Collections.Generic;
using System.Configuration;
using TelviRo.Data.Properties;

namespace TelviRo.UI.WPFClient.ViewModels.Common
{
    /// <summary>
    /// The settings groups of TelviRo, for the option pages that act on all of them.
    /// </summary>
    public static class ApplicationSettings
    {
        public static IEnumerable<ApplicationSettingsBase> All
        {
            get
            {
                yield return CopyItemBuildSettings.Default;
                yield return CopySkillBuildSettings.Default;
                yield return DisplayOptionsSettings.Default;
                yield return ItemsCollectionControlSettings.Default;
                yield return UpdateSettings.Default;
                yield return WindowMainSettings.Default;
                yield return WindowsBindingsSettings.Default;
                yield return WindowsPositionSettings.Default;
            }
        }

        /// <summary>
        /// Resets and stores every group's defaults. The upgrade flag stays cleared, so the next
        /// start does not copy an older version's values back over them.
        /// </summary>
        public static void RestoreDefaults()
        {
            foreach (var settings in All)
            {
                settings.Reset();
            }
            UpdateSettings.Default.UpgradeSettings = false;
            UpdateSettings.Default.Save();
        }
    }
}
