using System;

namespace DradeZa.Feed.Infrastructure.Interfaces.Translation
{
    /// <summary>
    /// Manages the translation interactions.
    /// </summary>
    public interface ITranslationProvider : IInitializable, IDisposable
    {
        /// <summary>
        /// Gets the translation for a specified translation token in a given language code.
        /// </summary>
        /// <param name="languageCode">The language code to use.</param>
        /// <param name="translationToken">The translation token.</param>
        string GetTranslation(string languageCode, string translationToken);

        /// <summary>
        /// Initializes the <see cref="ITranslationProvider"/> instance.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Occurs after a translation file has been received.
        /// </summary>
        event EventHandler AfterTranslationFileReceived;
    }
}
