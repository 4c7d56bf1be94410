using System.Drawing;

namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    /// <summary>
    /// Colours a module's state: gray when it is not monitored, red with recent failures, else green.
    /// </summary>
    public class ColourationStrategy
    {
        public Color GetNotificationColour(MonitorState state)
        {
            if (!state.IsMonitoring)
                return Color.Gray;
            return state.HasFailures ? Color.Red : Color.Green;
        }
    }
}
