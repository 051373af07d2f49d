/*
 * Reads and writes the whole heroes collection as the fixed file Data\Heroes.xml under the startup
 * path, creates the data folder before each save and does nothing after load.
 */
using System.IO;
using BusinessLayer;

namespace DataAccessLayer
{
    public class HeroesCollectionDAL : AbstractDAL<HeroesCollection>
    {
        protected override string GetFilePath(params object[] list)
        {
            string file = "Heroes.xml";
            return Path.Combine(IOOperations.GetStartupPath(), "Data\\" + file);
         }

        protected override void DoPreSave()
        {
            if (!IOOperations.CreateDataDirectory())
            {
                AddError(IOOperations.Error);
            }
        }

        protected override void DoAfterLoad(HeroesCollection obj)
        {
        }
    }
}
