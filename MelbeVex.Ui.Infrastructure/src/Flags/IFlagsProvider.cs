using System.Windows.Media.Imaging;

// The flags library of the UI modules; it lives here because every UI module references this part.
namespace DradeZa.Flags
{
    /// <summary>
    /// Nation flags as images, looked up by nation code.
    /// </summary>
    public interface IFlagsProvider
    {
        /// <summary>
        /// The flag for the code, or null when there is none.
        /// </summary>
        BitmapImage this[string code] { get; }

        BitmapImage GetFlag(string code);

        BitmapImage GetLocalFlag(string code);

        /// <summary>
        /// Folder with one "code.png" a flag (code in lower case).
        /// </summary>
        string LocalFlagFolder { get; set; }
    }
}
