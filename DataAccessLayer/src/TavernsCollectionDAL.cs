/*
 * Reads and writes the taverns collection as the fixed file Data\Taverns.xml under the startup
 * path, creates the data folder before each save and does nothing after load.
 */
using BusinessLayer;
using System.IO;

namespace DataAccessLayer
{
    public class TavernsCollectionDAL : AbstractDAL<TavernsCollection>
    {
        protected override string GetFilePath(params object[] list)
        {
            string file = "Taverns.xml";
            return Path.Combine(IOOperations.GetStartupPath(), "Data\\" + file);
        }

        protected override void DoPreSave()
        {
            if (!IOOperations.CreateDataDirectory())
            {
                AddError(IOOperations.Error);
            }
        }

        protected override void DoAfterLoad(TavernsCollection obj)
        {
        }
    }
}
