namespace WebOLO
{
    // Connection states detected by the network change receiver
    public enum NetworkState
    {
        /// <summary>
        /// Unknown is 0, the default for an unset field, and is set again at the start of each
        /// broadcast.
        /// </summary>
        Unknown = 0,
        ConnectedWifi = 1,
        ConnectedData = 2,
        Disconnected = 3
    }
}
