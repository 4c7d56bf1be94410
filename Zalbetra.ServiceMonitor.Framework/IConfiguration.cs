using System.Net.Mail;

namespace Zalbetra.ServiceMonitor.Framework
{
    /// <summary>
    /// Application settings used to send e-mails; a value that is not set is null.
    /// </summary>
    public interface IConfiguration
    {
        string SmtpServer { get; }

        MailAddress EmailSenderAddress { get; }
    }
}
