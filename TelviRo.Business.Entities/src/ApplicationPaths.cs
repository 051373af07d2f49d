/*
 * Holds WPF pack URIs for embedded images; Logo ends in a slash, so it is a folder prefix rather
 * than one image.
 */
using System;

namespace TelviRo.Business.Entities
{
    public static class ApplicationPaths
    {
        public static readonly String QuestionMark = "pack://application:,,,/Images/QuestionMark.png";

        public static readonly String TelviRoLogo = "pack://application:,,,/Images/Logo_TelviRo_transparent.png";

        public static readonly String Logo = @"pack://application:,,,/Images/Logos/";
    }
}
