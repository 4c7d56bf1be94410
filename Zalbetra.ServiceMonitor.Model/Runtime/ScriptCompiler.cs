/*
 * Turns a parsed script definition tree into a compiled script. A definition with child groups
 * becomes a group node whose children are compiled recursively. A definition without child groups
 * becomes a module whose operations pair a request with a response handler, both built by the
 * factories. Directives are then applied to the module. When debug logging is on, the finished
 * tree is written to the log.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using JetBrains.Annotations;
using Zalbetra.ServiceMonitor.Model.StructuredSource;
using log4net;

namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    internal class ScriptCompiler
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ScriptCompiler));

        private readonly IPreparedRequestFactory preparedRequestFactory;
        private readonly IResponseHandlerFactory responseHandlerFactory;

        /// <summary>
        /// The parameterless constructor uses this shared factory, which searches only the assembly
        /// containing the compiler.
        /// </summary>
        private static readonly ReflectionOperationFactory defaultOperationFactory = new ReflectionOperationFactory(new[] { Assembly.GetExecutingAssembly() });

        public ScriptCompiler()
            : this(defaultOperationFactory, defaultOperationFactory)
        {
        }

        public ScriptCompiler([NotNull] IPreparedRequestFactory preparedRequestFactory, 
                              [NotNull] IResponseHandlerFactory responseHandlerFactory)
        {
            if (preparedRequestFactory == null)
            {
                throw new ArgumentNullException("preparedRequestFactory");
            }
            if (responseHandlerFactory == null)
            {
                throw new ArgumentNullException("responseHandlerFactory");
            }

            this.preparedRequestFactory = preparedRequestFactory;
            this.responseHandlerFactory = responseHandlerFactory;
        }

        /// <summary>
        /// The default name is used both as the script name and as the root of the names given to
        /// modules further down the tree.
        /// </summary>
        internal CompiledScript Build(ScriptDefinition definition, string defaultName)
        {
            var node = BuildScriptNode(definition, defaultName);
            var script = new CompiledScript(defaultName, node);

            // The check avoids building the summary text when debug output would be discarded.
            if (log.IsDebugEnabled)
            {
                LogCompiledScriptContent(script);
            }

            return script;
        }

        private static void LogCompiledScriptContent(CompiledScript script)
        {
            var sb = new StringBuilder();
            sb.AppendFormat("Compiled script '{0}' ({1}) from structured source\r\n", script.Name, script.Id);
            sb.Append(BuildNodeSummary(script.Root));
            log.Debug(sb.ToString());
        }

        /// <summary>
        /// Groups add no line of their own. Each level of nesting indents its modules by two more
        /// spaces.
        /// </summary>
        private static string BuildNodeSummary(CompiledNode compiledNode, string indent = "")
        {
            var sb = new StringBuilder();

            if (compiledNode.IsGroup)
            {
                foreach (var child in compiledNode.ScriptGroup.Children)
                {
                    sb.Append(BuildNodeSummary(child, indent+"  "));
                }
            }
            else
            {
                sb.AppendFormat("{0}Module {1} ({2})\r\n", indent, compiledNode.ScriptModule.Name, compiledNode.ScriptModule.Id);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Whether a definition has child groups decides between group and module. A definition's
        /// own operations are compiled only when it has no child groups.
        /// </summary>
        private CompiledNode BuildScriptNode(ScriptDefinition definition, string name)
        {
            if (!definition.ChildGroups.Any())
            {
                return BuildScriptModuleNode(definition, name);
            }
            return BuildScriptGroupNode(definition, name);
        }

        private CompiledNode BuildScriptGroupNode(ScriptDefinition definition, string name)
        {
            // A single child keeps the parent's name. Several children get one-based suffixes, so
            // "Smoke" with three groups yields Smoke-1, Smoke-2 and Smoke-3, and nesting extends
            // them, as in Smoke-2-1.
            var children = definition
                .ChildGroups
                .Select(i => new { i, nameSuffix = definition.ChildGroups.Count() == 1 ? "" : "-" + (definition.ChildGroups.IndexOf(i)+1).ToString("0") })
                .Select(c => BuildScriptNode(c.i, name + c.nameSuffix))
                .ToList();

            return new CompiledNode(new CompiledGroup(children));
        }

        private CompiledNode BuildScriptModuleNode(ScriptDefinition definition, string defaultName)
        {
            // Guards direct callers. BuildScriptNode only routes definitions without child groups
            // here.
            if (definition.ChildGroups.Any())
            {
                throw new InvalidOperationException("Cannot build ScriptModule from grouping definition");
            }

            var scriptModule = new CompiledScriptModule(defaultName);

            foreach (var op in definition.Operations)
            {
                try
                {
                    var preparedRequest = preparedRequestFactory.Build(op.RequestAction.Name, op.RequestAction.Arguments);
                    var responseHandler = responseHandlerFactory.Build(op.HandlerAction.Name, op.HandlerAction.Arguments);
                    scriptModule.Operations.Add(new Operation(preparedRequest, responseHandler));
                }
                catch (Exception e)
                {
                    // Only the inner message is kept. The reported position is zero-based, so a
                    // failure in the first of three operations reads "operation 0 of 3".
                    throw new InvalidOperationException(string.Format("Could not build operation {0} of {1}: {2}", definition.Operations.IndexOf(op), definition.Operations.Count(), e.Message));
                }
            }

            // Directives run after every operation has been built, and the processor decides the
            // node that is returned.
            var processor = new DirectiveProcessor();
            return processor.Apply(scriptModule, definition.Directives);
        }
    }
}
