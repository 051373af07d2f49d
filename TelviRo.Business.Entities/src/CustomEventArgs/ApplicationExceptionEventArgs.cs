using System;

namespace TelviRo.Business.Entities.CustomEventArgs
{
    /// <summary>
    /// Carries the text of a handled exception to the user interface.
    /// </summary>
    public class ApplicationExceptionEventArgs : EventArgs
    {
        public ApplicationExceptionEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
