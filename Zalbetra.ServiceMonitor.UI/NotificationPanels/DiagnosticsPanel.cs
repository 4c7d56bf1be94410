/*
 * Shows a plain-text dump of the application's monitors in a single multiline text box, followed
 * by its compiled script modules after a successful compilation. Initialise stores the
 * application. Each RefreshContent call rebuilds the whole text from it and replaces the box's
 * contents.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Zalbetra.ServiceMonitor.Model;
using Zalbetra.ServiceMonitor.Model.Runtime;

namespace Zalbetra.ServiceMonitor.UI.NotificationPanels
{
    [PanelName("Debug")]
    public partial class DiagnosticsPanel : UserControl
    {
        private ServiceMonApplication application;

        public DiagnosticsPanel ()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before RefreshContent, which dereferences application.
        /// </summary>
        public void Initialise(ServiceMonApplication applicationInstance)
        {
            application = applicationInstance;
        }
        
        public Control GetPanelControl()
        {
            return this;
        }

        public void RefreshContent ()
        {
            var sb = new StringBuilder();

            sb.AppendLine ("Monitors");
            // Select binds to the Monitor overload of BuildMonitorDebugInfo. Each entry already
            // ends in a line break, so joining with \r\n leaves a blank line between entries, and
            // the last entry ends its line so Modules starts on a fresh one.
            sb.Append (String.Join ("\r\n", application.Monitors.Select (BuildMonitorDebugInfo)));

            // With no compilation, or a failed one, only the Monitors section is shown.
            if (application.CurrentCompilation != null && application.CurrentCompilation.Succeeded)
            {
                sb.AppendLine("Modules");
                sb.Append(String.Join("\r\n", application.CurrentCompilation.CompiledScript.AllScriptModules.Select(BuildMonitorDebugInfo)));
            }

            textBox.Text = sb.ToString();
        }

        public string PanelName
        {
            get { return "Debug - all"; }
        }

        /// <summary>
        /// Formats one line from the monitor's compiled module and its monitoring state; Count()
        /// enumerates Operations again on each refresh.
        /// </summary>
        private static string BuildMonitorDebugInfo (Model.Monitor monitor)
        {
            var sb = new StringBuilder();

            // System-level properties
            sb.AppendFormat("Module Name='{0}', ", monitor.CompiledModule.Name);
            sb.AppendFormat("Operations Count='{0}', ", monitor.CompiledModule.Operations.Count());
            sb.AppendFormat("PollInterval='{0}', ", monitor.CompiledModule.PollInterval);
            sb.AppendFormat("IsMonitoring='{0}', ", monitor.State.IsMonitoring);
            sb.AppendLine();
            
            return sb.ToString();
        }
        
        /// <summary>
        /// Uses the same one-line layout for a compiled module, but lists PollInterval before the
        /// operation count and has no monitoring state.
        /// </summary>
        private static string BuildMonitorDebugInfo(CompiledScriptModule module)
        {
            var sb = new StringBuilder();

            // System-level properties
            sb.AppendFormat("Module Name='{0}', ", module.Name);
            sb.AppendFormat("PollInterval='{0}', ", module.PollInterval);
            sb.AppendFormat("Operations Count='{0}', ", module.Operations.Count());
            sb.AppendLine();

            return sb.ToString();
        }
    }
}
