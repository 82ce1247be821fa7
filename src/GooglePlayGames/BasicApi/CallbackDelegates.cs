using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Encrypts or decrypts a buffer. Used for saved game data.
    /// </summary>
    /// <returns>The encrypted or decrypted buffer.</returns>
    /// <param name="encrypt">If set to <c>true</c> encrypt, else decrypt.</param>
    /// <param name="data">The buffer to encrypt or decrypt.</param>
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);

    /// <summary>
    /// Callback for processing invitations.  This will be used when there is an invitation
    /// to connect to a real-time multiplayer game.
    /// </summary>
    /// <param name="invitation">Invitation.</param>
    /// <param name="shouldAutoAccept">If <c>true</c> auto accept.</param>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Callback for a <see cref="GooglePlayGames.BasicApi.Multiplayer.TurnBasedMatch" />.  This
    /// is used both for finding / creating a match as well as processing updates for an existing
    /// match.
    /// </summary>
    /// <param name="match">The Match.</param>
    /// <param name="shouldAutoLaunch">Whether the Match is ready to play.</param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
