using System;
using System.IO;
using System.Linq;

namespace DradeZa.Calvilia.Base.Utility
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.CodeDom.Compiler.GeneratedCode("Utility", "1.0")]
	internal static class FileFinder
    {
        public static string? FindFile(string fileName, int neighborhoodRadius)
        {
            return FindFile(fileName, Environment.CurrentDirectory, neighborhoodRadius);
        }

        public static string? FindFile(string fileName, string startingFolder, int neighborhoodRadius)
        {
            var currentFolder = new DirectoryInfo(Path.GetFullPath(startingFolder));
            DirectoryInfo? previousDirectory = null;

            while ( neighborhoodRadius >= 0 && (currentFolder?.Exists ?? false) ) 
            {

                var matchingFile = currentFolder.GetFiles(fileName).OrderByDescending(oneFile => oneFile.LastWriteTime).FirstOrDefault();
                
                if ( matchingFile != null )
                {
                    return matchingFile.FullName;
                }

                foreach( var subDirectory in currentFolder.EnumerateDirectories().Where(subDir => previousDirectory == null || subDir.FullName != previousDirectory.FullName))
                {
                    matchingFile = subDirectory.GetFiles(fileName, SearchOption.AllDirectories).OrderByDescending(oneFile => oneFile.LastWriteTime).FirstOrDefault();

                    if (matchingFile != null)
                    {
                        return matchingFile.FullName;
                    }

                }

                previousDirectory = currentFolder;
                currentFolder = currentFolder.Parent!;
                neighborhoodRadius--;
            }

            return null;
        }

        public static string? FindFile(string fileName)
        {
            return FindFile(fileName, Environment.CurrentDirectory, 0);
        }

        public static string? FindFile(string fileName, string startingFolder)
        {
            return FindFile(fileName, startingFolder, 0);
        }
    }
}
