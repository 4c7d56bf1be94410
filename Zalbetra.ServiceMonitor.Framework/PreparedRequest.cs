namespace Zalbetra.ServiceMonitor.Framework
{
    /// <summary>
    /// A script's request: sent on each poll, it gives the response that a ResponseHandler judges.
    /// </summary>
    public abstract class PreparedRequest
    {
        public abstract string Description { get; }

        public abstract object Send();
    }
}
