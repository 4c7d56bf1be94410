using System;

namespace Zalbetra.ServiceMonitor.Framework
{
    public interface ITimeProvider
    {
        DateTime GetCurrent();
    }

    /// <summary>
    /// The system clock, in local time.
    /// </summary>
    public class SystemTimeProvider : ITimeProvider
    {
        public DateTime GetCurrent()
        {
            return DateTime.Now;
        }
    }
}
