/*
 * Reads the SMTP server and the sender address from App.config appSettings. A missing, empty or
 * whitespace value reads as null.
 */
using System.Configuration;
using System.Net.Mail;
using Zalbetra.ServiceMonitor.Framework;

namespace Zalbetra.ServiceMonitor.UI
{
    /// <summary>
    /// The settings in the program's App.config; an empty one is not set.
    /// </summary>
    internal class AppSettingsConfiguration : IConfiguration
    {
        public string SmtpServer
        {
            get { return Setting("SmtpServer"); }
        }

        public MailAddress EmailSenderAddress
        {
            get
            {
                var address = Setting("EmailSenderAddress");
                // The MailAddress constructor throws FormatException when the text is not a valid
                // address.
                return address == null ? null : new MailAddress(address);
            }
        }

        private static string Setting(string name)
        {
            var value = ConfigurationManager.AppSettings[name];
            return string.IsNullOrWhiteSpace(value) ? null : value;
        }
    }
}
