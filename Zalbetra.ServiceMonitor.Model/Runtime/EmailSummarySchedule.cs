/*
 * Pairs the recipients of a module's summary e-mail with the times of day it is sent. Both lists
 * are stored as given, not copied, so later changes made through the caller's references show
 * through here.
 */
using System.Collections.Generic;
using System.Net.Mail;
using Zalbetra.ServiceMonitor.Framework;

namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    /// <summary>
    /// Who gets a module's summary e-mail, and at which times of day.
    /// </summary>
    public class EmailSummarySchedule
    {
        private readonly IList<MailAddress> recipients;
        private readonly IList<ScheduledTime> timesOfDay;

        public EmailSummarySchedule(IList<MailAddress> recipients, IList<ScheduledTime> timesOfDay)
        {
            this.recipients = recipients;
            this.timesOfDay = timesOfDay;
        }

        public IList<MailAddress> Recipients
        {
            get { return recipients; }
        }

        public IList<ScheduledTime> TimesOfDay
        {
            get { return timesOfDay; }
        }
    }
}
