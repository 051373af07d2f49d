/*
 * Static registration hook for external sign-in. Its body is empty, so calling it has no effect.
 */
using System.Web;
using System.Web.Configuration;

namespace PresentationLayer
{
    internal static class AuthConfig
    {
        public static void RegisterOpenAuth()
        {
        }
    }
}
