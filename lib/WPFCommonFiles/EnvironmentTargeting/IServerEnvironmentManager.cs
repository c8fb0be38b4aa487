/*
 * Exposes the current server environment and an event that carries the new environment when it
 * changes; the event args hold only that value.
 */
namespace WPFCommonFiles.EnvironmentTargeting
{
    using System;

    /// <summary>
    /// The server environment the editor talks to, and its changes.
    /// </summary>
    public interface IServerEnvironmentManager
    {
        event EventHandler<ServerEnvironmentChangedEventArgs> ServerEnvironmentChanged;

        ServerEnvironment ServerEnvironment { get; }
    }

    /// <summary>
    /// Production is declared first, so it is the enum's default value.
    /// </summary>
    public enum ServerEnvironment
    {
        Production,
        Staging,
        Brother
    }

    public class ServerEnvironmentChangedEventArgs : EventArgs
    {
        public ServerEnvironmentChangedEventArgs(ServerEnvironment server)
        {
            Server = server;
        }

        public ServerEnvironment Server { get; }
    }
}
