using System.Windows.Forms;

namespace Zalbetra.ServiceMonitor.UI.NotificationPanels
{
    /// <summary>
    /// A panel that shows one monitor; the main window makes one per monitor.
    /// </summary>
    public interface IModuleNotificationPanel
    {
        void Initialise(Model.Monitor monitorInstance);

        void RefreshContent();

        string PanelName { get; }

        Control GetPanelControl();
    }
}
