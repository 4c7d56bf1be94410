using System.Collections.Generic;

namespace Zalbetra.ServiceMonitor.Model.StructuredSource
{
    /// <summary>
    /// A parsed script or one of its { } groups: its operations, its directives and its child groups.
    /// </summary>
    public class ScriptDefinition
    {
        private readonly IList<ScriptDefinition> childGroups = new List<ScriptDefinition>();
        private readonly IList<OperationDefinition> operations = new List<OperationDefinition>();
        private readonly IList<ActionDefinition> directives = new List<ActionDefinition>();

        public IList<ScriptDefinition> ChildGroups
        {
            get { return childGroups; }
        }

        public IList<OperationDefinition> Operations
        {
            get { return operations; }
        }

        public IList<ActionDefinition> Directives
        {
            get { return directives; }
        }
    }

    /// <summary>
    /// One script line "request args -> handler args".
    /// </summary>
    public class OperationDefinition
    {
        private readonly ActionDefinition requestAction;
        private readonly ActionDefinition handlerAction;

        public OperationDefinition(ActionDefinition requestAction, ActionDefinition handlerAction)
        {
            this.requestAction = requestAction;
            this.handlerAction = handlerAction;
        }

        public ActionDefinition RequestAction
        {
            get { return requestAction; }
        }

        public ActionDefinition HandlerAction
        {
            get { return handlerAction; }
        }
    }

    /// <summary>
    /// A name as written in the script, such as "http-get", and its arguments.
    /// </summary>
    public class ActionDefinition
    {
        private readonly string name;
        private readonly IList<string> arguments;

        public ActionDefinition(string name, IList<string> arguments)
        {
            this.name = name;
            this.arguments = arguments;
        }

        public string Name
        {
            get { return name; }
        }

        public IList<string> Arguments
        {
            get { return arguments; }
        }
    }
}
