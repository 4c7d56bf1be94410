/*
 * Alternate directive name with the same parsing, validation and effect as PollIntervalDirective.
 */
using JetBrains.Annotations;

namespace Zalbetra.ServiceMonitor.Model.ScriptDirectives
{
    public class PollFrequencyDirective : PollIntervalDirective
    {
        public PollFrequencyDirective([NotNull] string pollFrequency) : base(pollFrequency)
        {
        }
    }
}
