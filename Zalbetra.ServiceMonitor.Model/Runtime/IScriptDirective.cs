namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    /// <summary>
    /// A script's @directive: it changes the module and gives the node that stands for it.
    /// </summary>
    public interface IScriptDirective
    {
        CompiledNode Apply(CompiledScriptModule module);
    }
}
