using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using System.IO;

namespace DradeZa.Calvilia.Base.Utility
{
    [GeneratedCode("Utility", "1.0")]
    [ExcludeFromCodeCoverage]
    internal static class DirectoryInfoExtensions
    {
        public static void Copy(this DirectoryInfo source, DirectoryInfo destination, bool overwrite, string filter = null, string exclude = null)
        {
            Guard.ArgumentNotNull(destination, "destination");

            // check if source directory exists
            if (!source.Exists)
            {
                throw new DirectoryNotFoundException
                    ("Directory Copy Error: source directory '" + source.FullName + "' does not exist");
            }

            // check if destination directory exists
            if (!destination.Exists)
            {
                destination.Create();
            }

            var selectedFiles = new List<FileInfo>();

            // process the filter and exclude attributes on files
            FileInfo[] filteredFiles = string.IsNullOrEmpty(filter) ? source.GetFiles() : source.GetFiles(filter);

            if (string.IsNullOrEmpty(exclude))
            {
                foreach (FileInfo filteredFile in filteredFiles)
                {
                    selectedFiles.Add(filteredFile);
                }
            }
            else
            {
                FileInfo[] excludedFiles = source.GetFiles(exclude);

                if (excludedFiles.Length != 0)
                {
                    var excludedFileNames = new List<string>();

                    foreach (var excludedFile in excludedFiles)
                    {
                        excludedFileNames.Add(excludedFile.Name);
                    }

                    foreach (FileInfo filteredFile in filteredFiles)
                    {
                        if (!excludedFileNames.Contains(filteredFile.Name))
                        {
                            selectedFiles.Add(filteredFile);
                        }
                    }
                }
                else
                {
                    foreach (FileInfo filteredFile in filteredFiles)
                    {
                        selectedFiles.Add(filteredFile);
                    }
                }
            }

            // copy orders (after exclusions)
            foreach (FileInfo file in selectedFiles)
            {
                string destinationFile = Path.Combine(destination.FullName, file.Name);

                if (overwrite)
                {
                    var destinationFileInfo = new FileInfo(destinationFile);

                    if (destinationFileInfo.Exists && destinationFileInfo.IsReadOnly)
                    {
                        destinationFileInfo.IsReadOnly = false;
                    }

                    file.CopyTo(Path.Combine(destination.FullName, file.Name), true);
                }
                else
                {
                    if (!new FileInfo(destinationFile).Exists)
                    {
                        file.CopyTo(Path.Combine(destination.FullName, file.Name), false);
                    }
                }
            }

            // process child directories after copying
            var selectedDirectories = new List<DirectoryInfo>();

            DirectoryInfo[] filteredDirectories = source.GetDirectories();

            if (string.IsNullOrEmpty(exclude))
            {
                foreach (DirectoryInfo filteredDirectory in filteredDirectories)
                {
                    selectedDirectories.Add(filteredDirectory);
                }
            }
            else
            {
                DirectoryInfo[] excludedDirectories = source.GetDirectories(exclude);

                if (excludedDirectories.Length != 0)
                {
                    var excludedDirectoryNames = new List<string>();

                    foreach (var excludedDirectory in excludedDirectories)
                    {
                        excludedDirectoryNames.Add(excludedDirectory.Name);
                    }

                    foreach (DirectoryInfo filteredDirectory in filteredDirectories)
                    {
                        if (!excludedDirectoryNames.Contains(filteredDirectory.Name))
                        {
                            selectedDirectories.Add(filteredDirectory);
                        }
                    }
                }
                else
                {
                    foreach (DirectoryInfo filteredDirectory in filteredDirectories)
                    {
                        selectedDirectories.Add(filteredDirectory);
                    }
                }
            }

            foreach (DirectoryInfo directory in selectedDirectories)
            {
                Copy
                    (directory, new DirectoryInfo(Path.Combine(destination.FullName, directory.Name)),
                     overwrite, filter, exclude);
            }
        }

        public static void Move(this DirectoryInfo source, DirectoryInfo destination, bool overwrite)
        {
            Guard.ArgumentNotNull(destination, "destination");

            // check if source directory exists
            if (!source.Exists)
            {
                throw new DirectoryNotFoundException
                    ("Directory Move Error: source directory '" + source.FullName + "' does not exist");
            }

            bool keepSource = !overwrite && HasExistingFiles(source, destination);

            Copy(source, destination, overwrite);
            
            if (!keepSource)
            {
                source.Delete(true);
            }
        }

        private static bool HasExistingFiles(DirectoryInfo source, DirectoryInfo destination)
        {
            foreach (FileInfo file in source.GetFiles("*", SearchOption.AllDirectories))
            {
                string relative = file.FullName.Substring(source.FullName.Length)
                    .TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

                if (File.Exists(Path.Combine(destination.FullName, relative)))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
