using System;
using System.Collections.Generic;
using System.Net.Mail;
using Zalbetra.ServiceMonitor.Framework;

namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    /// <summary>
    /// A module to monitor: its operations and the settings that its directives give it.
    /// </summary>
    public class CompiledScriptModule
    {
        private readonly Guid id = Guid.NewGuid();
        private readonly IList<Operation> operations = new List<Operation>();

        public CompiledScriptModule(string name)
        {
            Name = name;
            PollInterval = "1m".ToDuration();
            EmailOnThresholdChangeRecipients = new List<MailAddress>();
            ExecutionOrder = new RoundRobinOperationOrder();
            ColourationStrategy = new ColourationStrategy();
        }

        public string Name { get; set; }

        public Guid Id
        {
            get { return id; }
        }

        public IList<Operation> Operations
        {
            get { return operations; }
        }

        public Duration PollInterval { get; set; }

        /// <summary>
        /// Null keeps failures until they are pushed out by count.
        /// </summary>
        public Duration MaximumErrorAge { get; set; }

        public IList<MailAddress> EmailOnThresholdChangeRecipients { get; set; }

        /// <summary>
        /// Null sends no summary e-mails.
        /// </summary>
        public EmailSummarySchedule EmailSummarySchedule { get; set; }

        public OperationOrder ExecutionOrder { get; set; }

        public ColourationStrategy ColourationStrategy { get; set; }
    }
}
