/*
 * Finds the directory that holds the entry assembly and returns it with a trailing separator. It
 * throws when no entry assembly location or directory can be found.
 */
using System;
using System.IO;
using System.Reflection;

namespace MelbeVex.Infrastructure.Common
{
    public class ApplicationEnvironment
    {
        public string ApplicationPhysicalPath
        {
            get
            {
                // GetEntryAssembly may return null, and the null-conditional turns that into a
                // null location so the check below raises the descriptive exception.
                string entryAssemblyLocation = Assembly.GetEntryAssembly()?.Location;

                if (entryAssemblyLocation is null)
                    throw new System.Exception("Unable to determine ApplicationPhysicalPath");

                string path = entryAssemblyLocation;
                path = Path.GetDirectoryName(path) ?? throw new System.Exception("Unable to determine ApplicationPhysicalPath");

                // Callers get a path ending in a directory separator, so file names can be appended
                // directly.
                if (!path.EndsWith(Path.DirectorySeparatorChar))
                    path += Path.DirectorySeparatorChar;

                return path;
            }
        }
    }
}
