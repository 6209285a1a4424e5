namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Interface for resolving conflicts
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Used in conjunction with <see cref="ConflictCallback" />.
        /// </summary>
        /// <param name="chosenMetadata">The metadata that should be returned in the
        /// <see cref="ConflictCallback" />. This should either be the original or
        /// unmerged metadata.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }
}
