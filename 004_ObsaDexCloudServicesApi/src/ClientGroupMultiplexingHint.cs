namespace ObsaDex.CloudServices.Api
{
    /// <summary>
    /// Tells the HTTP Client what client group to send the HTTP request to!
    /// </summary>
    public class ClientGroupMultiplexingHint : IMultiplexingHint
    {
        /// <summary>
        /// Header name shared with ClientIdMultiplexingHint, so a request carries one hint value
        /// under a single header.
        /// </summary>
        private static readonly string _multiplexingHintHeaderName = "tscmultiplexinghint";
        private const string _clientGroupPrefix = "clientgroup_";
        private readonly string _clientGroup;

        public ClientGroupMultiplexingHint(string clientGroup)
        {
            _clientGroup = clientGroup;
        }

        public string GetName()
        {
            return _multiplexingHintHeaderName;
        }

        public string GetValue()
        {
            // The prefix marks the value as a group, e.g. group "east" gives "clientgroup_east". A
            // null group gives just the prefix.
            return _clientGroupPrefix + _clientGroup;
        }
    }
}
