/*
 * Script directive that sets the module's name on Apply and returns a new CompiledNode around the
 * module.
 */
using System;
using JetBrains.Annotations;
using Zalbetra.ServiceMonitor.Model.Runtime;

namespace Zalbetra.ServiceMonitor.Model.ScriptDirectives
{
    public class NameDirective : IScriptDirective
    {
        private readonly string name;

        public NameDirective([NotNull] string name)
        {
            if (name == null) throw new ArgumentNullException("name");
            // Whitespace-only names are rejected, but the stored name is not trimmed, so it keeps
            // any surrounding spaces.
            if (name.Trim() == "") throw new ArgumentException("Cannot be blank", "name");
            this.name = name;
        }

        #region Implementation of IScriptDirective

        public CompiledNode Apply([NotNull] CompiledScriptModule module)
        {
            if (module == null) throw new ArgumentNullException("module");
            module.Name = name;
            return new CompiledNode(module);
        }

        #endregion
    }
}
