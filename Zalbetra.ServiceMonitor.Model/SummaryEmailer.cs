using System;
using System.Linq;
using JetBrains.Annotations;
using Zalbetra.ServiceMonitor.Model.Email;
using Zalbetra.ServiceMonitor.Model.Extensions.Core;
using Zalbetra.ServiceMonitor.Model.Runtime;
using log4net;

namespace Zalbetra.ServiceMonitor.Model
{
    /// <summary>
    /// Monitor extension that e-mails a summary of the module at the times of day of its
    /// @email-summary schedule, while it is monitored.
    /// </summary>
    public class SummaryEmailer : IServiceMonExtension
    {
        private readonly Monitor monitor;
        [CanBeNull] private ScriptEmailSender emailSender;
        private readonly NotificationMessageBuilder builder = new NotificationMessageBuilder();
        private static readonly ILog log = LogManager.GetLogger(typeof(SummaryEmailer));

        public SummaryEmailer([NotNull] Monitor monitor)
        {
            if (monitor == null) throw new ArgumentNullException("monitor");
            this.monitor = monitor;
        }

        #region Implementation of IServiceMonExtension

        public void ScriptCompilationComplete(ScriptCompilationCompleteEventArgs args)
        {
            // don't have to do anything here
        }

        public void OnStartedMonitoring()
        {
            EmailSummarySchedule schedule = monitor.CompiledModule.EmailSummarySchedule;
            // Without a schedule or recipients no sender is created, and no summary is sent.
            if (schedule != null && schedule.Recipients.Any())
            {
                emailSender = new ScriptEmailSender(monitor.CompiledModule.Name, schedule.Recipients);
                // Throws if the configuration has no SMTP server or sender address, so monitoring
                // fails to start rather than summaries being dropped silently.
                emailSender.Configure(monitor.Application.Configuration);
            }
        }

        public void OnStoppedMonitoring()
        {
            // don't have to do anything here
        }

        public void OnOperationSuccessful(OperationSuccessfulEventArgs operationSuccessfulEventArgs)
        {
            // don't have to do anything here
        }

        public void OnOperationFailed(OperationFailedEventArgs operationFailedEventArgs)
        {
            // don't have to do anything here
        }

        public void OnErrorsAcknowledged()
        {
            // don't have to do anything here
        }

        public void OnScheduledTimeTick(MinuteTimerTickEventArgs eventArgs)
        {
            if (emailSender != null && monitor.State.IsMonitoring &&
                monitor.CompiledModule.EmailSummarySchedule.TimesOfDay.Contains(eventArgs.TimeOfDay))
            {
                log.DebugFormat("Sending summary email from monitor {0} for module {1} ({2})",
                                monitor.Id, monitor.CompiledModule.Name, monitor.CompiledModule.Id);
                emailSender.TrySendEmail(builder.BuildSummary(monitor));
            }
        }

        #endregion
    }
}
