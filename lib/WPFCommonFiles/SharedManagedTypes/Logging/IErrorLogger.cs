namespace SharedManagedTypes.Logging
{
    using System;

    /// <summary>
    /// Records errors that are handled and not shown.
    /// </summary>
    public interface IErrorLogger
    {
        void LogError(string message);

        void LogException(Exception exception);
    }
}
