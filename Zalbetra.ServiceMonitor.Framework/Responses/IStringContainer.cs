namespace Zalbetra.ServiceMonitor.Framework.Responses
{
    /// <summary>
    /// A request's response given as text.
    /// </summary>
    public interface IStringContainer
    {
        string Content { get; }
    }
}
