/*
 * Supplies the latest version data; the block calls it on its check thread.
 */
namespace ValtaTro.Blocks.Updater
{
    public interface IUpdatesInfoProvider
    {
        UpdateInfo GetUpdateInfo();
    }
}
