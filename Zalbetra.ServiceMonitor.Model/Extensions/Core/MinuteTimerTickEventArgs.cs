/*
 * Carries the hour and minute that MinuteTimer rounded a tick to, as handed to an extension's
 * OnScheduledTimeTick.
 */
using System;
using Zalbetra.ServiceMonitor.Framework;

namespace Zalbetra.ServiceMonitor.Model.Extensions.Core
{
    public class MinuteTimerTickEventArgs : EventArgs
    {
        private readonly ScheduledTime timeOfDay;

        public MinuteTimerTickEventArgs(ScheduledTime timeOfDay)
        {
            this.timeOfDay = timeOfDay;
        }

        public ScheduledTime TimeOfDay
        {
            get { return timeOfDay; }
        }
    }
}
