/*
 * Script directive that parses an interval into a Duration. On Apply it sets that Duration as the
 * module's maximum error age and returns a new CompiledNode around the module.
 */
using System;
using JetBrains.Annotations;
using Zalbetra.ServiceMonitor.Framework;
using Zalbetra.ServiceMonitor.Model.Runtime;

namespace Zalbetra.ServiceMonitor.Model.ScriptDirectives
{
    public class MaxErrorAgeDirective : IScriptDirective
    {
        private readonly Duration maxAge;

        public MaxErrorAgeDirective([NotNull] string interval)
        {
            if (interval == null) throw new ArgumentNullException("interval");

            maxAge = interval.ToDuration();
            // Zero and negative durations are rejected at construction rather than in Apply, and
            // the message shows the parsed Duration.
            if (maxAge.ToTimeSpan().Ticks <= 0)
                throw new InvalidOperationException(
                    String.Format("{0} is not a valid error duration. Must be greater than zero", maxAge));
        }

        #region Implementation of IScriptDirective

        public CompiledNode Apply([NotNull] CompiledScriptModule module)
        {
            if (module == null) throw new ArgumentNullException("module");
            module.MaximumErrorAge = maxAge;
            return new CompiledNode(module);
        }

        #endregion
    }
}
