/*
 * Holds the list of scripts and the current one. Setting CurrentScript swaps the file watcher
 * first and then raises CurrentScriptChanged. A change on disk reloads the file's text and raises
 * CurrentScriptContentChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JetBrains.Annotations;

namespace Zalbetra.ServiceMonitor.Model
{
    /// <summary>
    /// The loaded scripts and the current one, whose file is watched so that an edit on disk is
    /// read again.
    /// </summary>
    public class ScriptWorkspace
    {
        private readonly List<IScriptSource> loadedScripts = new List<IScriptSource>();
        [CanBeNull] private IScriptSource currentScript;
        [CanBeNull] private FileSystemWatcher watcher;

        public event EventHandler CurrentScriptChanged;
        public event EventHandler CurrentScriptContentChanged;

        public IList<IScriptSource> LoadedScripts
        {
            get { return loadedScripts; }
        }

        public IScriptSource CurrentScript
        {
            get { return currentScript; }
            set
            {
                currentScript = value;
                // Only a ScriptFile is watched. Any other source, or null, just removes the old
                // watcher.
                Watch(value as ScriptFile);
                if (CurrentScriptChanged != null)
                    CurrentScriptChanged(this, EventArgs.Empty);
            }
        }

        private void Watch([CanBeNull] ScriptFile script)
        {
            // The old watcher is disposed so that edits to the previous file stop reloading it.
            if (watcher != null)
                watcher.Dispose();
            watcher = null;
            if (script == null)
                return;

            // The watcher watches the file's folder, filtered to its file name, so changes to
            // other files there are ignored.
            watcher = new FileSystemWatcher(Path.GetDirectoryName(script.Path), Path.GetFileName(script.Path));
            // FileSystemWatcher raises this on its own thread, not on the thread that set
            // CurrentScript.
            watcher.Changed += (s, e) =>
                {
                    script.Reload();
                    if (CurrentScriptContentChanged != null)
                        CurrentScriptContentChanged(this, EventArgs.Empty);
                };
            watcher.EnableRaisingEvents = true;
        }
    }
}
