using System;
using System.IO;

namespace PhotoTestTool2.Core
{
    /// <summary>
    /// Resolves the program's data files, which lie in its own folder.
    /// </summary>
    public static class FileResourcesPathResolver
    {
        public static string Resolve(params string[] parts)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine(parts));
        }
    }
}
