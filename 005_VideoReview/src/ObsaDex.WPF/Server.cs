namespace ObsaDex.WPF
{
    using System;

    /// <summary>
    /// The cloud server environments that the host names ("Development", "Stage", "Live").
    /// </summary>
    public static class Server
    {
        public enum Environment
        {
            Development,
            Stage,
            Live
        }

        /// <summary>
        /// Reads the host's environment name, ignoring case; a missing or unknown name means Live.
        /// </summary>
        public static Environment FromString(string environment)
        {
            return Enum.TryParse(environment, true, out Environment parsed) && Enum.IsDefined(typeof(Environment), parsed)
                ? parsed
                : Environment.Live;
        }
    }
}
