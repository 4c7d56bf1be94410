/*
 * Event data that passes a finished script compilation, successful or not, to listeners.
 */
using System;
using JetBrains.Annotations;

namespace Zalbetra.ServiceMonitor.Model
{
    public class ScriptCompilationCompleteEventArgs : EventArgs
    {
        private readonly ScriptCompilation scriptCompilation;

        /// <summary>
        /// Rejects null, so handlers can read ScriptCompilation without checking it.
        /// </summary>
        public ScriptCompilationCompleteEventArgs([NotNull] ScriptCompilation scriptCompilation)
        {
            if (scriptCompilation == null)
            {
                throw new ArgumentNullException("scriptCompilation");
            }

            this.scriptCompilation = scriptCompilation;
        }

        [NotNull]
        public ScriptCompilation ScriptCompilation
        {
            get { return scriptCompilation; }
        }
    }
}
