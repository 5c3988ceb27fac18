/*
 * Looks up a flag image first as a PNG file in a local folder and, only if no such file exists,
 * through the wrapped FlagsProvider. The folder is stored on the wrapped provider and must be set
 * before lookups; WindsorInstaller sets it right after registration.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using DradeZa.Flags;

namespace MelbeVex.Ui.Shell.Helper
{
    internal class FlagsProviderWrapper : IFlagsProvider
    {
        private readonly FlagsProvider _flagsProvider = new FlagsProvider();
        /// <summary>
        /// GetFlag runs only when GetLocalFlag returns null.
        /// </summary>
        public BitmapImage this[string code] => GetLocalFlag(code) ?? GetFlag(code);

        public BitmapImage GetFlag(string code) => _flagsProvider.GetFlag(code);

        public BitmapImage GetLocalFlag(string code)
        {
            // The code is lowercased, so "GER" looks for "ger.png" in the folder.
            var localPngPath = Path.Combine(LocalFlagFolder, code.ToLower() +".png");
            if (!System.IO.File.Exists(localPngPath))
            {
                return null;
            }
            var image = new BitmapImage(new Uri(localPngPath));
            // Freezing makes the WPF image read-only, so it can be shared and used from other
            // threads.
            image.Freeze();

            return image;
        }

        public string LocalFlagFolder
        {
            get
            {
                return _flagsProvider.LocalFlagFolder;
            }
            set
            {
                _flagsProvider.LocalFlagFolder = value;
            }
        }
    }
}
