namespace GooglePlayGames.BasicApi.SavedGame
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Set of options for resolving saved game conflicts.
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Take the objectively more advanced Game. The game with the highest play time
        /// is taken, and the data from the highest game is used. This is the suggested
        /// way to resolve a conflict if there is no way to merge the game data from both
        /// conflicting games.
        /// </summary>
        UseLongestPlaytime = 0,

        /// <summary>
        /// Take the original Saved Game. This will discard the data from the conflicting
        /// game and use the original one.
        /// </summary>
        UseOriginal = 1,

        /// <summary>
        /// Take the Unmerged Saved Game. This will discard the original game
        /// and use the new one.
        /// </summary>
        UseUnmerged = 2,
    }

    /// <summary>
    /// Status for requests to the saved game service.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        /// <summary>
        /// The request was successfull.
        /// </summary>
        Success = 1,

        /// <summary>
        /// The request failed because the call timed out before completion
        /// </summary>
        TimeoutError = -1,

        /// <summary>
        /// The request failed because of an internal error.
        /// </summary>
        InternalError = -2,

        /// <summary>
        /// The request failed because of an authentication error.
        /// </summary>
        AuthenticationError = -3,

        /// <summary>
        /// The request failed because of a bad input
        /// </summary>
        BadInputError = -4
    }

    /// <summary>
    /// The status returned from <see cref="ISavedGameClient.ShowSelectSavedGameUI" />
    /// </summary>
    public enum SelectUIStatus
    {
        /// <summary>
        /// The user selected a saved game.
        /// </summary>
        SavedGameSelected = 1,

        /// <summary>
        /// The user closed the UI without selecting a saved game.
        /// </summary>
        UserClosedUI = 2,

        /// <summary>
        /// The request failed because of an internal error.
        /// </summary>
        InternalError = -1,

        /// <summary>
        /// The request failed because the call timed out before completion
        /// </summary>
        TimeoutError = -2,

        /// <summary>
        /// The request failed because of an authentication error.
        /// </summary>
        AuthenticationError = -3,

        /// <summary>
        /// The request failed because of a bad input
        /// </summary>
        BadInputError = -4,
    }

    /// <summary>
    /// Callback for <see cref="ISavedGameClient.OpenWithManualConflictResolution" />
    /// </summary>
    /// <param name="resolver">Resolver that can optionally merge the provided saved games. Optional.</param>
    /// <param name="original">The original saved game that was attempted to be committed. Required.</param>
    /// <param name="originalData">The data for the original saved game. May be null.</param>
    /// <param name="unmerged">The game version currently on the server. Required.</param>
    /// <param name="unmergedData">The data for the unmerged game. May be null.</param>
    public delegate void ConflictCallback(
            IConflictResolver resolver,
            ISavedGameMetadata original,
            byte[] originalData,
            ISavedGameMetadata unmerged,
            byte[] unmergedData);

    /// <summary>
    /// Interface for the Saved Game service.
    /// </summary>
    public interface ISavedGameClient
    {
        /// <summary>
        /// Open a Saved Game. This method will block on the saved game server until the
        /// file has been opened. If there are any conflicts while opening, those
        /// will be automatically resolved using the conflict resolution strategy.
        /// </summary>
        /// <param name="filename">The filename of the Saved Game</param>
        /// <param name="source">If <see cref="DataSource.ReadCacheOrNetwork" /> is specified,
        /// then the data will first be read from the cache, falling back to a network request.
        /// If <see cref="DataSource.ReadNetworkOnly" /> is specified, the data will only
        /// be fetched from a network request, failing if the network is not available.</param>
        /// <param name="resolutionStrategy">The conflict resolution strategy which will
        /// be used to resolve any conflicts.</param>
        /// <param name="callback">The callback that will be invoked containing the
        /// metadata for the Saved Game which was opened.</param>
        void OpenWithAutomaticConflictResolution(
                string filename,
                DataSource source,
                ConflictResolutionStrategy resolutionStrategy,
                Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Open a saved game with manual conflict resolution.
        /// </summary>
        /// <param name="filename">Filename of the saved game.</param>
        /// <param name="source">If <see cref="DataSource.ReadCacheOrNetwork" /> is specified,
        /// then the data will first be read from the cache, falling back to a network request.
        /// If <see cref="DataSource.ReadNetworkOnly" /> is specified, the data will only
        /// be fetched from a network request, failing if the network is not available.</param>
        /// <param name="prefetchDataOnConflict">If <c>true</c> then when a conflict occurs
        /// the conflict callback will be called with the data for both the original saved game
        /// and the unmerged one passed.</param>
        /// <param name="conflictCallback">callback fired when a conflict occurs.</param>
        /// <param name="completedCallback">the results of calling open..</param>
        void OpenWithManualConflictResolution(
                string filename,
                DataSource source,
                bool prefetchDataOnConflict,
                ConflictCallback conflictCallback,
                Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

        /// <summary>
        /// Reads the binary data from a Saved Game.
        /// </summary>
        /// <param name="metadata">The metadata for the saved game</param>
        /// <param name="completedCallback">The callback which will be invoked once the data has been
        /// fetched</param>
        void ReadBinaryData(
                ISavedGameMetadata metadata,
                Action<SavedGameRequestStatus, byte[]> completedCallback);

        /// <summary>
        /// Show the built in Saved Game UI.
        /// </summary>
        /// <param name="uiTitle">UI title.</param>
        /// <param name="maxDisplayedSavedGames">Max displayed saved games.</param>
        /// <param name="showCreateSaveUI">If set to <c>true</c> show the UI for creating a new saved game.</param>
        /// <param name="showDeleteSaveUI">If set to <c>true</c> show the UI for deleting saved games.</param>
        /// <param name="callback">Callback that will fire.</param>
        void ShowSelectSavedGameUI(
                string uiTitle,
                uint maxDisplayedSavedGames,
                bool showCreateSaveUI,
                bool showDeleteSaveUI,
                Action<SelectUIStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Commits the update to a Saved Game.
        /// </summary>
        /// <param name="metadata">Metadata corresponding to the Saved Game to be updated</param>
        /// <param name="updateForMetadata">Updates for the metadata.</param>
        /// <param name="updatedBinaryData">The updated binary data</param>
        /// <param name="callback">Callback.</param>
        void CommitUpdate(
                ISavedGameMetadata metadata,
                SavedGameMetadataUpdate updateForMetadata,
                byte[] updatedBinaryData,
                Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Fetches all the saved games for the current account.
        /// </summary>
        /// <param name="source">If <see cref="DataSource.ReadCacheOrNetwork" /> is specified,
        /// then the data will first be read from the cache, falling back to a network request.
        /// If <see cref="DataSource.ReadNetworkOnly" /> is specified, the data will only
        /// be fetched from a network request, failing if the network is not available.</param>
        /// <param name="callback">Callback to be invoked once all the data has been fetched.</param>
        void FetchAllSavedGames(
                DataSource source,
                Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);

        /// <summary>
        /// Delete the specified Saved Game from the the cloud. Note that the treatment of
        /// conflicting deletes is as follows:
        /// <list type="unordered">
        /// <item>conficting deletes still result in the file being deleted</item>
        /// <item>the client conflict resolution will be invoked if there are additional conflicts
        /// to be resolved.</item>
        /// </list>
        /// </summary>
        /// <param name="metadata">The metadata for the game to be deleted.</param>
        void Delete(ISavedGameMetadata metadata);
    }
}
