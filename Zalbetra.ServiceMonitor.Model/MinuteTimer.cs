using System;
using System.Threading;
using Zalbetra.ServiceMonitor.Framework;
using Zalbetra.ServiceMonitor.Model.Extensions.Core;
using log4net;

namespace Zalbetra.ServiceMonitor.Model
{
    /// <summary>
    /// Ticks at the start of each minute with that time of day.
    /// </summary>
    public class MinuteTimer
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(MinuteTimer));
        private Timer timer;

        public event EventHandler<MinuteTimerTickEventArgs> Tick;

        public void Start()
        {
            timer = new Timer(OnTimer, null, UntilNextMinute(), Timeout.InfiniteTimeSpan);
        }

        private static TimeSpan UntilNextMinute()
        {
            var now = DateTime.Now;
            return TimeSpan.FromMinutes(1) - new TimeSpan(0, 0, 0, now.Second, now.Millisecond);
        }

        private void OnTimer(object state)
        {
            // Rounded to the nearest minute, in case the timer fires a little early.
            var now = DateTime.Now.AddSeconds(30);
            try
            {
                if (Tick != null)
                    Tick(this, new MinuteTimerTickEventArgs(new ScheduledTime(now.Hour, now.Minute)));
            }
            catch (Exception e)
            {
                log.Error("A minute timer tick failed", e);
            }
            timer.Change(UntilNextMinute(), Timeout.InfiniteTimeSpan);
        }
    }
}
