/*
 * Writes bytes or text to disk after making sure the target folder exists, and reports failures
 * through a message box instead of throwing.
 */
using System;
using System.IO;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Interfaces;

namespace MelbeVex.Ui.Infrastructure.Common {
    public class FileWrapper : IFileWrapper {
        /// <summary>
        /// Must be assigned before any failure path runs, because every error is reported through
        /// it.
        /// </summary>
        public IPrismMessageBox PrismMessageBox { get; set; }

        /// <summary>
        /// A path with an extension is taken as a file, so "out\report.pdf" checks "out", while
        /// "out\data" is treated as the folder itself. A missing folder is created. Returns false
        /// for null or empty input.
        /// </summary>
        public bool CheckDirectory(string filePath) {
            if (string.IsNullOrEmpty(filePath)) {
                return false;
            }

            try {
                var directory = filePath;

                if (!string.IsNullOrEmpty(Path.GetExtension(filePath))) {
                    directory = Path.GetDirectoryName(filePath);
                    // GetDirectoryName can return null, so that case is reported here instead of
                    // being passed to DirectoryInfo.
                    if (directory == null) {
                        PrismMessageBox.ShowUserNotification("Warning",
                            filePath+ " is not a valid directory.");
                        return false;
                    }
                }

                var di = new DirectoryInfo(directory);
                if (!di.Exists) {
                    di.Create();
                }

                return true;
            } catch (Exception ex) {
                PrismMessageBox.ShowUserNotification("Error", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// If the folder check fails, nothing is written. An existing file is overwritten.
        /// </summary>
        public void WriteTo(string filepath, byte[] fileContent) {
            if (!CheckDirectory(filepath)) {
                return;
            }

            try {
                File.WriteAllBytes(filepath, fileContent);
            } catch (Exception ex) {
                PrismMessageBox.ShowUserNotification("Error", ex.Message);
                Console.WriteLine(ex);
            }
        }

        public void WriteTo(string filepath, string fileContent) {
            if (!CheckDirectory(filepath)) {
                return;
            }

            try {
                File.WriteAllText(filepath, fileContent);
            } catch (Exception ex) {
                PrismMessageBox.ShowUserNotification("Error", ex.Message);
                Console.WriteLine(ex);
            }
        }
    }
}
