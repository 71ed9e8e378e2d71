/*
 * Defines a serializable exception, derived from ApplicationException, that carries a message and
 * optionally a wrapped cause.
 */
using System;

namespace ElreTec.Controller.WirelessProtocol
{
    [Serializable]
    public class WirelessException : ApplicationException
    {
        /// <summary>
        /// Keeps the underlying exception as InnerException, so its stack trace stays available to
        /// callers.
        /// </summary>
        public WirelessException(string message, Exception innerException) : base(message, innerException) { }
        public WirelessException(string message) : base(message) { }
    }
}
