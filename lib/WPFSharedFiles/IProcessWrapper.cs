namespace WPFSharedFiles
{
    using System.Diagnostics;

    /// <summary>
    /// Starts processes, so that callers can be run without starting one.
    /// </summary>
    public interface IProcessWrapper
    {
        Process Start(ProcessStartInfo startInfo);
    }

    public class ProcessWrapper : IProcessWrapper
    {
        public Process Start(ProcessStartInfo startInfo) => Process.Start(startInfo);
    }
}
