namespace ObsaDex.CloudServices.Api
{
    /// <summary>
    /// Tells the HTTP Client what client to send the HTTP request to!
    /// </summary>
    public class ClientIdMultiplexingHint : IMultiplexingHint
    {
        /// <summary>
        /// Same header name as the group hint; the value prefix tells the two apart.
        /// </summary>
        private static readonly string _multiplexingHintHeaderName = "tscmultiplexinghint";
        private const string _clientIdPrefix = "clientid_";
        private readonly string _clientId;

        public ClientIdMultiplexingHint(string clientId)
        {
            _clientId = clientId;
        }

        public string GetName()
        {
            return _multiplexingHintHeaderName;
        }

        public string GetValue()
        {
            // Client "abc" gives "clientid_abc".
            return _clientIdPrefix + _clientId;
        }
    }
}
