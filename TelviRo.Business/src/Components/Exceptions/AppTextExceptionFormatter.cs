/*
 * Formats an exception as display text by returning only its Message.
 */
using System;

namespace TelviRo.Business.Components.Exceptions
{
    public class AppTextExceptionFormatter
    {
        public string Format(Exception ex)
        {
            return ex.Message;
        }
    }
}
