using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace DradeZa.Calvilia.Base.Utility {
	[ExcludeFromCodeCoverage]
	[GeneratedCode("Utility", "1.0")]
	internal static class RelativePath {
		/// <summary>
		/// Gets the relative path given a root path and absolute path (the "relativeTo" path and "absolutePath" string doesn't need to be terminated by a path divider char)
		/// </summary>
		/// <param name="absolutePath">The absolute path.</param>
		/// <param name="relativeTo">The relative to.</param>
		/// <returns></returns>
		public static string GetRelativePath(string absolutePath, string relativeTo) {
			Guard.ArgumentNotInvalidPath(absolutePath, "absolutePath");
			Guard.ArgumentNotInvalidPath(relativeTo, "relativeTo");

			if(!Path.IsPathRooted(absolutePath))
				throw new ArgumentException("Path must be absolute", "absolutePath");

			if(!Path.IsPathRooted(relativeTo))
				throw new ArgumentException("Path must be absolute", "relativeTo");

			var pathUri = new Uri(absolutePath);
			var folderUri = new Uri(relativeTo.EndsWith(Path.DirectorySeparatorChar.ToString()) || relativeTo.EndsWith(Path.AltDirectorySeparatorChar.ToString()) ? relativeTo : relativeTo + Path.DirectorySeparatorChar);
			return Uri.UnescapeDataString(folderUri.MakeRelativeUri(pathUri).ToString()).Replace('/', Path.DirectorySeparatorChar);
		}


		/// <summary>
		/// Gets the absolute path given a root path and relative path.(the "relativeFrom" path and "relativePath" string doesn't need to be terminated by a path divider char)
		/// </summary>
		/// <param name="relativePath">The relative path.</param>
		/// <param name="relativeFrom">The relative from.</param>
		/// <returns></returns>
		public static string GetAbsolutePath(string relativePath, string relativeFrom) {
			Guard.ArgumentNotInvalidPath(relativePath, "relativePath");
			Guard.ArgumentNotInvalidPath(relativeFrom, "relativeFrom");

			if(!Path.IsPathRooted(relativeFrom))
				throw new ArgumentException("Path must be absolute", "relativeFrom");

			if(Path.IsPathRooted(relativePath))
				return relativePath;

			return Path.GetFullPath(Path.Combine(relativeFrom, relativePath));
		}


		/// <summary>
		/// Invokes either 'GetRelativePath' or 'GetAbsolutePath' depending on the 'path' variable is relative or not. Wrapper around the two respective methods which doesn't need to be terminated by a path divider char)
		/// </summary>
		/// <param name="path">The path to convert. Can be either absolute or relative</param>
		/// <param name="relativeFrom">The root of the path.</param>
		/// <returns></returns>
		public static string ToggleRelativeAndAbsolutePath(string path, string relativeFrom) {
			Guard.ArgumentNotInvalidPath(relativeFrom, "relativeFrom");

			Guard.ArgumentNotInvalidPath(path, "path");

			return Path.IsPathRooted(path) ? GetRelativePath(path, relativeFrom) : GetAbsolutePath(path, relativeFrom);
		}
	}
}
