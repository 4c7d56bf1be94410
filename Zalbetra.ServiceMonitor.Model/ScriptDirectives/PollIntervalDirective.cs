/*
 * Script directive that parses a poll interval into a Duration and checks it against
 * PollIntervalCriteria when it is constructed. On Apply it sets the interval as the module's poll
 * interval and returns a new CompiledNode around the module.
 */
using JetBrains.Annotations;
using System;
using Zalbetra.ServiceMonitor.Framework;
using Zalbetra.ServiceMonitor.Model.Runtime;

namespace Zalbetra.ServiceMonitor.Model.ScriptDirectives
{
    public class PollIntervalDirective : IScriptDirective
    {
        private readonly Duration pollInterval;

        public PollIntervalDirective([NotNull] string pollInterval)
        {
            if (pollInterval == null) throw new ArgumentNullException("pollInterval");
            var pollIntervalDuration = pollInterval.ToDuration();
            // A rejected value throws with both the raw text and the criteria summary, so the
            // script author sees what was written and what is allowed.
            if (!PollIntervalCriteria.Accepts(pollIntervalDuration)) throw new InvalidOperationException(
                String.Format("{0} is not a valid poll interval. {1}", pollInterval, PollIntervalCriteria.GetSummary()));
            this.pollInterval = pollIntervalDuration;
        }

        #region Implementation of IScriptDirective

        public CompiledNode Apply([NotNull] CompiledScriptModule module)
        {
            if (module == null) throw new ArgumentNullException("module");
            module.PollInterval = pollInterval;
            return new CompiledNode(module);
        }

        #endregion
    }
}
