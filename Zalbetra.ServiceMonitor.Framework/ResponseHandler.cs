namespace Zalbetra.ServiceMonitor.Framework
{
    /// <summary>
    /// A script's judge of a response: returns a short summary, or throws when the response is wrong.
    /// </summary>
    public abstract class ResponseHandler
    {
        public abstract string Description { get; }

        public abstract string Handle(object response);
    }
}
