using System.IO;

namespace Zalbetra.ServiceMonitor.Model
{
    /// <summary>
    /// A script read from a file; the workspace reads it again when the file changes.
    /// </summary>
    public class ScriptFile : IScriptSource
    {
        private readonly string path;
        private string content;

        public ScriptFile(string path)
        {
            this.path = System.IO.Path.GetFullPath(path);
            Reload();
        }

        public string Path
        {
            get { return path; }
        }

        public string Name
        {
            get { return System.IO.Path.GetFileName(path); }
        }

        public string Content
        {
            get { return content; }
        }

        public bool IsDirty
        {
            get { return false; }
        }

        internal void Reload()
        {
            content = File.ReadAllText(path);
        }
    }
}
