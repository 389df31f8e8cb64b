using System;
using System.IO;

namespace Garlavik.Common.Utilities {
    public static class PathHelper {
        /// <summary>
        /// A relative path is taken from the application's base directory; a rooted path is returned as it is.
        /// </summary>
        public static string GetRootedPath(string path) {
            if (Path.IsPathRooted(path)) {
                return path;
            }
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
        }
    }
}
