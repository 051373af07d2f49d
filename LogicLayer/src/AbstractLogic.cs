/*
 * Holds the static Error and Result shared by every logic class, and copies a data-layer failure
 * into them; a success leaves both unchanged.
 */
using DataAccessLayer;

namespace LogicLayer
{
    public abstract class AbstractLogic
    {
        public static string Error { get; set; }

        public static bool Result { get; set; }

        protected static bool CheckResult<T>(AbstractDAL<T> dal)
        {
            if (!dal.Result)
            {
                Error = dal.Error;
                Result = dal.Result;
            }

            return dal.Result;
        }
    }
}
