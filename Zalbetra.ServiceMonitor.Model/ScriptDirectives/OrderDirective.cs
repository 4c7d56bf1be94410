/*
 * Script directive that chooses how a module orders its operations. The text is checked and
 * lowercased when the directive is constructed. Apply then sets a round-robin or a random
 * OperationOrder on the module and wraps the module in a new CompiledNode.
 */
using System;
using JetBrains.Annotations;
using Zalbetra.ServiceMonitor.Model.Runtime;

namespace Zalbetra.ServiceMonitor.Model.ScriptDirectives
{
    public class OrderDirective : IScriptDirective
    {
        private readonly string executionOrder;

        public OrderDirective([NotNull] string executionOrder)
        {
            if (executionOrder == null) throw new ArgumentNullException("executionOrder");
            // Matching is case-insensitive, so "Round-Robin" is accepted and stored as
            // "round-robin".
            var executionOrderLowercase = executionOrder.ToLowerInvariant();
            if (executionOrderLowercase != "round-robin" && executionOrderLowercase != "random")
                throw new ArgumentOutOfRangeException(
                    "executionOrder", executionOrder, "Expected value to be \"round-robin\" or \"random\"");

            this.executionOrder = executionOrderLowercase;
        }

        #region Implementation of IScriptDirective

        public CompiledNode Apply([NotNull] CompiledScriptModule module)
        {
            if (module == null) throw new ArgumentNullException("module");
            // Each Apply creates a fresh order object, so two modules that apply this directive
            // get separate instances.
            module.ExecutionOrder = (executionOrder == "round-robin")
                                        ? (OperationOrder) new RoundRobinOperationOrder()
                                        : new RandomOperationOrder();
            return new CompiledNode(module);
        }

        #endregion
    }
}
