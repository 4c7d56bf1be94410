using System;
using System.Collections.Generic;
using System.Reflection;
using Zalbetra.ServiceMonitor.Model.StructuredSource;

namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    /// <summary>
    /// Builds each directive as operations are built, so "@poll-interval 30s" is
    /// PollIntervalDirective("30s"), and applies them to the module in script order.
    /// </summary>
    internal class DirectiveProcessor
    {
        private static readonly ReflectionOperationFactory directiveFactory = new ReflectionOperationFactory(new[] { Assembly.GetExecutingAssembly() });

        /// <summary>
        /// A directive that returns another node than the module, as @include does, replaces the
        /// module in the tree.
        /// </summary>
        public CompiledNode Apply(CompiledScriptModule module, IEnumerable<ActionDefinition> directives)
        {
            var node = new CompiledNode(module);

            foreach (var definition in directives)
            {
                IScriptDirective directive;
                try
                {
                    directive = (IScriptDirective) directiveFactory.Build(definition.Name + "-directive", definition.Arguments, typeof(IScriptDirective));
                }
                catch (Exception e)
                {
                    throw new InvalidOperationException(string.Format("Could not build directive @{0}: {1}", definition.Name, e.Message));
                }

                var result = directive.Apply(module);
                if (result.ScriptModule != module)
                    node = result;
            }

            return node;
        }
    }
}
