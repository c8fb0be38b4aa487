namespace SharedManagedTypes.Logging
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Writes the errors to the trace listeners.
    /// </summary>
    public class TraceErrorLogger : IErrorLogger
    {
        public void LogError(string message) => Trace.TraceError(message);

        public void LogException(Exception exception) => Trace.TraceError(exception.ToString());
    }
}
