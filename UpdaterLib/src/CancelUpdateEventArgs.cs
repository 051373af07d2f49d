/*
 * Event arguments holding a message string that is set only by the constructor.
 */
using System;

namespace UpdaterLib {
    public class CancelUpdateEventArgs : EventArgs {
        public string Message { get; private set; }
        public CancelUpdateEventArgs (string message) {
            Message = message;
        }
    }
}
