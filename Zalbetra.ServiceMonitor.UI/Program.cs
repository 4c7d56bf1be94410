/*
 * Starts the desktop program. It sets up logging and visual styles, loads each script path given,
 * makes the first script current and shows the main window. BuildMainForm is separate from Main so
 * tests can build the form without a message loop.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Zalbetra.ServiceMonitor.Model;

namespace Zalbetra.ServiceMonitor.UI
{
    internal static class Program
    {
        /// <summary>
        /// Each argument is a script file; the first becomes the current script.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // log4net's basic configurator sends log output to the console.
            log4net.Config.BasicConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.Run(BuildMainForm(args));
        }

        internal static MainForm BuildMainForm(string[] scriptPaths)
        {
            var application = new ServiceMonApplication(new AppSettingsConfiguration());
            foreach (var path in scriptPaths)
                application.Workspace.LoadedScripts.Add(new ScriptFile(path));
            // With no arguments no script is current, and the window opens without modules.
            if (application.Workspace.LoadedScripts.Any())
                application.Workspace.CurrentScript = application.Workspace.LoadedScripts[0];
            return new MainForm(application);
        }
    }
}
