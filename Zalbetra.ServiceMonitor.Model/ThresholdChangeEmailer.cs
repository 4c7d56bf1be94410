/*
 * Monitor extension that emails the module's threshold-change recipients when the monitor's
 * notification colour changes. The colour comes from the module's colouration strategy and is
 * stored at construction and after each change. Every successful or failed operation and every
 * error acknowledgement recomputes it. A difference builds a message describing the change from
 * the previous colour. A ScriptEmailSender exists only after OnStartedMonitoring finds recipients.
 * Changes before that point, or with no recipients, still update the stored colour but send
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using JetBrains.Annotations;
using Zalbetra.ServiceMonitor.Framework;
using Zalbetra.ServiceMonitor.Model.Email;
using Zalbetra.ServiceMonitor.Model.Extensions.Core;
using Zalbetra.ServiceMonitor.Model.Runtime;
using log4net;

namespace Zalbetra.ServiceMonitor.Model
{
    public class ThresholdChangeEmailer : IServiceMonExtension
    {
        private readonly Monitor monitor;
        [CanBeNull] private ScriptEmailSender emailSender;
        /// <summary>
        /// Last colour seen; it is compared with the newly computed colour to detect a change.
        /// </summary>
        private Color mostRecentColour;
        private readonly NotificationMessageBuilder builder = new NotificationMessageBuilder();
        private static readonly ILog log = LogManager.GetLogger(typeof(ThresholdChangeEmailer));

        public ThresholdChangeEmailer([NotNull] Monitor monitor)
        {
            if (monitor == null) throw new ArgumentNullException("monitor");
            this.monitor = monitor;
            UpdateMostRecentSeverityLevel();
        }

        #region Implementation of IServiceMonExtension

        public void ScriptCompilationComplete(ScriptCompilationCompleteEventArgs args)
        {
            // don't have to do anything here
        }

        /// <summary>
        /// Configure throws when the application configuration lacks an SMTP server or sender
        /// address, and that exception leaves this method. Each start builds a new sender from the
        /// module's current recipients.
        /// </summary>
        public void OnStartedMonitoring()
        {
            IList<System.Net.Mail.MailAddress> recipients = monitor.CompiledModule.EmailOnThresholdChangeRecipients;
            if (recipients.Any())
            {
                emailSender = new ScriptEmailSender(monitor.CompiledModule.Name, recipients);
                emailSender.Configure(monitor.Application.Configuration);
            }
        }

        public void OnStoppedMonitoring()
        {
            // don't have to do anything here
        }

        public void OnOperationSuccessful(OperationSuccessfulEventArgs operationSuccessfulEventArgs)
        {
            SendEmailIfChangeInSeverity();
        }

        public void OnOperationFailed(OperationFailedEventArgs operationFailedEventArgs)
        {
            SendEmailIfChangeInSeverity();
        }

        public void OnErrorsAcknowledged()
        {
            SendEmailIfChangeInSeverity();
        }

        public void OnScheduledTimeTick(MinuteTimerTickEventArgs eventArgs)
        {
            // we don't care about timer ticks
        }

        #endregion

        /// <summary>
        /// The message is built, and the colour updated, even when there is no sender, so a change
        /// is used up either way.
        /// </summary>
        private void SendEmailIfChangeInSeverity()
        {
            NotificationMessage message = BuildMessageIfChangeInSeverity();
            if (message != null)
                if (emailSender != null)
                    TrySendEmailAndLog(message);
        }

        private void TrySendEmailAndLog(NotificationMessage message)
        {
            if (emailSender == null)
                throw new InvalidOperationException("ScriptEmailSender has not been set");

            log.DebugFormat("Sending email from monitor {0} for module {1} ({2})",
                            monitor.Id, monitor.CompiledModule.Name, monitor.CompiledModule.Id);
            // Exceptions from sending are not caught here, so the second log line appears only
            // after a successful send.
            emailSender.TrySendEmail(message);
            log.DebugFormat("Sent email from monitor {0} for module {1} ({2})",
                            monitor.Id, monitor.CompiledModule.Name, monitor.CompiledModule.Id);
        }

        [CanBeNull]
        private NotificationMessage BuildMessageIfChangeInSeverity()
        {
            // Locking makes the compare and the update one step, so concurrent operation callbacks
            // cannot both report the same change.
            lock (this)
            {
                Color newColour = monitor.CompiledModule.ColourationStrategy.GetNotificationColour(monitor.State);
                if (newColour != mostRecentColour)
                {
                    // Built before the update so that the message can describe the change away
                    // from the previous colour.
                    NotificationMessage message = builder.BuildThresholdChangeSummary(monitor, mostRecentColour);
                    UpdateMostRecentSeverityLevel();
                    return message;
                }

                return null;
            }
        }

        private void UpdateMostRecentSeverityLevel()
        {
            mostRecentColour = monitor.CompiledModule.ColourationStrategy.GetNotificationColour(monitor.State);
        }
    }
}
