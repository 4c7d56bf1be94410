/*
 * Script directive that reads another script file when it is constructed. On Apply it parses and
 * builds that text with ScriptParser under the current module's name. It then returns the included
 * script's root node instead of a node wrapping the current module.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using Zalbetra.ServiceMonitor.Model.Parsing;
using Zalbetra.ServiceMonitor.Model.Runtime;

namespace Zalbetra.ServiceMonitor.Model.ScriptDirectives
{
    public class IncludeDirective : IScriptDirective
    {
        private readonly string scriptPath;
        private readonly string scriptContent;

        public IncludeDirective([NotNull] string scriptPath)
        {
            this.scriptPath = scriptPath;
            if (scriptPath == null) throw new ArgumentNullException("scriptPath");
            if (scriptPath.Trim() == "") throw new ArgumentException("Cannot be blank", "scriptPath");
            if (!File.Exists(scriptPath))
                throw new ArgumentException(String.Format("Script '{0}' does not exist", scriptPath), "scriptPath");
            // The file is read once here, so edits made after the directive is built are not seen
            // by Apply.
            scriptContent = File.ReadAllText(scriptPath);
        }

        #region Implementation of IScriptDirective

        public CompiledNode Apply([NotNull] CompiledScriptModule module)
        {
            if (module == null) throw new ArgumentNullException("module");

            CompiledScript includedScript = ScriptParser.ParseAndBuild(scriptContent, module.Name);
            return includedScript.Root;
        }

        #endregion
    }
}
