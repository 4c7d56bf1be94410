using System;

namespace Zalbetra.ServiceMonitor.UI.NotificationPanels
{
    /// <summary>
    /// Names a panel type in the main window's View menu.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PanelNameAttribute : Attribute
    {
        private readonly string name;

        public PanelNameAttribute(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }
    }
}
