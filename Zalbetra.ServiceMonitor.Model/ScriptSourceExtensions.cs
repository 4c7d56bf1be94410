/*
 * Adds extension methods for script sources. Compile parses and builds the source's content under
 * its name and wraps the outcome. A second method produces a display title that marks unsaved
 * changes.
 */
using System;
using JetBrains.Annotations;
using Zalbetra.ServiceMonitor.Model.Parsing;
using log4net;

namespace Zalbetra.ServiceMonitor.Model
{
    public static class ScriptSourceExtensions
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ScriptSourceExtensions));

        [NotNull]
        public static ScriptCompilation Compile([NotNull] this IScriptSource scriptSource)
        {
            if (scriptSource == null)
            {
                throw new ArgumentNullException("scriptSource");
            }

            // Any exception from parsing or building is captured as an Error result instead of
            // propagating, but a null source still throws before this point.
            try
            {
                var compiledScript = ScriptParser.ParseAndBuild(scriptSource.Content, scriptSource.Name);
                return ScriptCompilation.Success(compiledScript);
            }
            catch (Exception e)
            {
                return ScriptCompilation.Error(e);
            }
        }

        public static string GetNameAndEditState(this IScriptSource script)
        {
            // For example, a dirty script named "Checks" is shown as "Checks (unsaved)".
            return script.Name + (script.IsDirty ? " (unsaved)" : "");
        }
    }
}
