/*
 * Script directive that parses a recipient string and a time-of-day string when it is constructed.
 * On Apply it gives the module an EmailSummarySchedule built from both lists, then wraps the
 * module in a new CompiledNode.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using JetBrains.Annotations;
using Zalbetra.ServiceMonitor.Framework;
using Zalbetra.ServiceMonitor.Model.Runtime;

namespace Zalbetra.ServiceMonitor.Model.ScriptDirectives
{
    public class EmailSummaryDirective : IScriptDirective
    {
        private readonly IList<MailAddress> recipientEmails;
        private readonly IList<ScheduledTime> timesOfDay;

        public EmailSummaryDirective([NotNull] string recipients, [NotNull] string time)
        {
            if (recipients == null) throw new ArgumentNullException("recipients");
            if (time == null) throw new ArgumentNullException("time");

            // Both lists are parsed once here and passed to every schedule that Apply creates.
            recipientEmails = recipients.ToMailAddressList();
            timesOfDay = time.ToScheduledTimeList();
        }

        #region Implementation of IScriptDirective

        public CompiledNode Apply([NotNull] CompiledScriptModule module)
        {
            if (module == null) throw new ArgumentNullException("module");
            module.EmailSummarySchedule = new EmailSummarySchedule(recipientEmails, timesOfDay);
            return new CompiledNode(module);
        }

        #endregion
    }
}
