namespace Zalbetra.ServiceMonitor.Model
{
    /// <summary>
    /// A script's text under a name; IsDirty tells of edits not yet saved.
    /// </summary>
    public interface IScriptSource
    {
        string Name { get; }

        string Content { get; }

        bool IsDirty { get; }
    }
}
