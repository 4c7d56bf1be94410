/*
 * A menu item that keeps the script it stands for, so a click handler can tell which script was
 * chosen.
 */
using System;
using System.Windows.Forms;
using Zalbetra.ServiceMonitor.Model;

namespace Zalbetra.ServiceMonitor.UI.NotificationPanels
{
    /// <summary>
    /// A menu item for one loaded script.
    /// </summary>
    public class ScriptSourceMenuItem : ToolStripMenuItem
    {
        private readonly IScriptSource script;

        public ScriptSourceMenuItem(IScriptSource script, EventHandler onClick)
            : base(script.GetNameAndEditState(), null, onClick)
        {
            this.script = script;
        }

        public IScriptSource Script
        {
            get { return script; }
        }
    }
}
