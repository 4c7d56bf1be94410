/*
 * Makes up the compiled script tree: each CompiledNode constructor sets one of its two fields, and
 * a CompiledGroup lists the nodes under it, so the leaves are modules.
 */
using System.Collections.Generic;

namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    /// <summary>
    /// One node of a compiled script: either a group or a module.
    /// </summary>
    public class CompiledNode
    {
        private readonly CompiledGroup scriptGroup;
        private readonly CompiledScriptModule scriptModule;

        public CompiledNode(CompiledGroup scriptGroup)
        {
            this.scriptGroup = scriptGroup;
        }

        public CompiledNode(CompiledScriptModule scriptModule)
        {
            this.scriptModule = scriptModule;
        }

        /// <summary>
        /// A node built from a module has a null group, so this is false and ScriptModule holds the
        /// value; CompiledScript's GetModules branches on it to walk the tree.
        /// </summary>
        public bool IsGroup
        {
            get { return scriptGroup != null; }
        }

        public CompiledGroup ScriptGroup
        {
            get { return scriptGroup; }
        }

        public CompiledScriptModule ScriptModule
        {
            get { return scriptModule; }
        }
    }

    public class CompiledGroup
    {
        private readonly IList<CompiledNode> children;

        public CompiledGroup(IList<CompiledNode> children)
        {
            this.children = children;
        }

        public IList<CompiledNode> Children
        {
            get { return children; }
        }
    }
}
