/*
 * Turns a monitor state into words for notifications, for one-line summaries and for details that
 * end with the newest response.
 */
namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    /// <summary>
    /// A monitor state in words: OFF when it is not monitored, ERROR with recent failures, else OK.
    /// </summary>
    public class StatePresentation : IStatePresentation
    {
        private readonly MonitorState state;

        public StatePresentation(MonitorState state)
        {
            this.state = state;
        }

        public string GetNotificationWord()
        {
            // OFF is tested first, so a stopped monitor that still has failures reads OFF rather
            // than ERROR.
            if (!state.IsMonitoring)
                return "OFF";
            return state.HasFailures ? "ERROR" : "OK";
        }

        public string GetStateSummary()
        {
            // Gives text such as "alpha is ERROR: 12 responses, 3 failures". The failure count is
            // the number of items left in the recent-failures list.
            return string.Format("{0} is {1}: {2} responses, {3} failures",
                state.Monitor.CompiledModule.Name, GetNotificationWord(),
                state.RecentResponses.ItemCount, state.RecentFailures.GetItemsNewestFirst().Count);
        }

        public string GetStateDetail()
        {
            // When there is no response yet, this is null and the detail reads "Last: none".
            var last = state.RecentResponses.NewestItemOrDefault;
            return string.Format("{0}: {1}\r\n{2}: {3}\r\nLast: {4}",
                state.RecentResponses.Summary(), state.RecentResponses.ItemCount,
                state.RecentFailures.Summary(), state.RecentFailures.GetItemsNewestFirst().Count,
                last == null ? "none" : last.ToListItemText());
        }
    }
}
