namespace GooglePlayGames.BasicApi.Multiplayer
{

    /// <summary>
    /// Called when a match has been changed. This may be because it has started, when invitations
    /// are received, or as the match progresses.
    /// This delegate will be called directly from the event thread.
    /// Failure to handle the callback immediately from within this callback will result in the
    /// match event being lost.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
