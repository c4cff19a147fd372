namespace GooglePlayGames.BasicApi {
    /// <summary>
    /// Data source enum. Used to indicate where a piece of data should be retrieved from
    /// </summary>
    public enum DataSource {
        /// <summary>Use the cache if available and if not, then go to the network.</summary>
        ReadCacheOrNetwork,

        /// <summary>Only go to the source (don't use the cache).</summary>
        ReadNetworkOnly
    }
}
