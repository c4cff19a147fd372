namespace GooglePlayGames.BasicApi
{
	using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Called when an invitation has been received to this game.
    /// Failure to directly handle the invitationreceived event from within this
    /// callback will result in a lost event.
    /// </summary>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
