/*
 * Script directive that parses a recipient string into mail addresses when it is constructed. On
 * Apply it stores them on the module as the threshold-change email recipients and returns a new
 * CompiledNode around that module.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using JetBrains.Annotations;
using Zalbetra.ServiceMonitor.Framework;
using Zalbetra.ServiceMonitor.Model.Runtime;

namespace Zalbetra.ServiceMonitor.Model.ScriptDirectives
{
    public class EmailOnThresholdChangeDirective : IScriptDirective
    {
        private readonly IList<MailAddress> recipientEmails;

        public EmailOnThresholdChangeDirective([NotNull] string recipients)
        {
            if (recipients == null) throw new ArgumentNullException("recipients");
            // Parsed once here; every Apply reuses this same list.
            recipientEmails = recipients.ToMailAddressList();
        }

        #region Implementation of IScriptDirective

        public CompiledNode Apply([NotNull] CompiledScriptModule module)
        {
            module.EmailOnThresholdChangeRecipients = recipientEmails;
            return new CompiledNode(module);
        }

        #endregion
    }
}
