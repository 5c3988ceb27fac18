using System;

namespace CPEditor.Interfaces
{
    public interface IAdditionalActions
    {
        /// <summary>
        /// Old and new path after "save as".
        /// </summary>
        event Action<string, string> FilenameChanged;

        /// <summary>
        /// True after an edit, false after saving.
        /// </summary>
        event Action<bool> ContentChanged;
    }
}
