/*
 * Replaces image files by copying or moving them, with each operation run through DoAction so that
 * an exception becomes a false result instead of propagating.
 */
using System;
using System.IO;

namespace TelviRo.Business.Entities
{
    public static class ImageCoping
    {

        /// <summary>
        /// Shared by all callers and never cleared on success, so it keeps the most recent failure
        /// message.
        /// </summary>
        public static string Error { get; set; }

        public static bool CopyImage(string newFileName, string oldFileName)
        {
            return DoAction(() =>
            {
                // Deleting first is needed because two-argument File.Copy throws when the
                // destination exists.
                if (File.Exists(oldFileName))
                {
                    File.Delete(oldFileName);
                }
                File.Copy(newFileName, oldFileName);
            });
        }
        public static bool MoveImage(string newFileName, string oldFileName)
        {
            return DoAction(() =>
            {
                // Here the destination is newFileName, the reverse of CopyImage's argument roles.
                if (File.Exists(newFileName))
                {
                    File.Delete(newFileName);
                }
                File.Move(oldFileName, newFileName);
            });
        }

        public static bool DoAction(Action action)
        {
            try
            {
                action.Invoke();
            }
            catch (Exception e)
            {
                Error = e.Message;
                return false;
            }
            return true;
        }

    }
}
