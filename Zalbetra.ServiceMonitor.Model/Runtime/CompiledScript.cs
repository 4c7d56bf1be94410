using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    /// <summary>
    /// A compiled script: a tree of groups whose leaves are the modules to monitor.
    /// </summary>
    public class CompiledScript
    {
        private readonly string name;
        private readonly Guid id = Guid.NewGuid();
        private readonly CompiledNode root;

        public CompiledScript(string name, CompiledNode root)
        {
            this.name = name;
            this.root = root;
        }

        public string Name
        {
            get { return name; }
        }

        public Guid Id
        {
            get { return id; }
        }

        public CompiledNode Root
        {
            get { return root; }
        }

        /// <summary>
        /// Every module in the tree, in script order.
        /// </summary>
        public IList<CompiledScriptModule> AllScriptModules
        {
            get { return GetModules(root).ToList(); }
        }

        private static IEnumerable<CompiledScriptModule> GetModules(CompiledNode node)
        {
            return node.IsGroup ? node.ScriptGroup.Children.SelectMany(GetModules) : new[] {node.ScriptModule};
        }
    }
}
