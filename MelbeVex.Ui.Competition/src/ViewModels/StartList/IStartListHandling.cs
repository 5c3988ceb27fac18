namespace MelbeVex.Ui.Competition.ViewModels.StartList
{
    /// <summary>   Interface for start list handling. </summary>
    public interface IStartListHandling
    {
        /// <summary>   Ascending start list. </summary>
        void AscendingStartList();

        /// <summary>   Can save or cancel. </summary>
        ///
        /// <returns>   True if it succeeds, false if it fails. </returns>
        bool CanSaveOrCancel();

        /// <summary>   Clears the all start numbers. </summary>
        void ClearAllStartNumbers();

        /// <summary>   Clears the last group start numbers. </summary>
        void ClearLastGroupStartNumbers();

        /// <summary>   Loads a start list. </summary>
        void LoadStartList();

        /// <summary>   Pattern dance start list. </summary>
        void PatternDanceStartList();

        /// <summary>   Random start list. </summary>
        void RandomStartList();

        /// <summary>   Saves the start list. </summary>
        ///
        /// <param name="fromButton">   (Optional) True if the save operation is invoked by a button. </param>
        void SaveStartList(bool fromButton = false);
    }
}
