using System.IO;

namespace Zalbetra.ServiceMonitor.Tests
{
    internal static class TestFiles
    {
        /// <summary>
        /// Writes the text to a new folder under the temporary folder and gives the file's path.
        /// </summary>
        public static string Write(string name, string content)
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            File.WriteAllText(path, content);
            return path;
        }
    }
}
