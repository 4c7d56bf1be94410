/*
 * Polls one monitor's module on a one-shot timer, which each poll re-arms itself. Each result goes
 * into bounded lists and then to the monitor's extensions. pollTimer, guarded by timerLock, is
 * null whenever the state is not monitoring, and a running poll checks it before re-arming.
 * ScriptCompiled tells the extensions about a compilation and then starts polling if it can.
 */
using System;
using System.Threading;
using Zalbetra.ServiceMonitor.Model.Extensions.Core;
using Zalbetra.ServiceMonitor.Model.Runtime;
using log4net;

namespace Zalbetra.ServiceMonitor.Model
{
    /// <summary>
    /// A monitor's polling and its recent results. Each poll runs the operation that the module's
    /// order picks, and the next is due a poll interval after it ends.
    /// </summary>
    public class MonitorState
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(MonitorState));

        private readonly Monitor monitor;
        private readonly LimitedList<RequestResult> recentResponses;
        private readonly LimitedList<RequestResult> recentFailures;
        private readonly object timerLock = new object();
        private Timer pollTimer;

        public event EventHandler MonitorStarted;
        public event EventHandler MonitorStopped;

        public MonitorState(Monitor monitor)
        {
            this.monitor = monitor;
            recentResponses = new LimitedList<RequestResult>("response", 100);
            // Only the failure list gets an age limit: the module's MaximumErrorAge as it is when
            // this state is built.
            recentFailures = new LimitedList<RequestResult>("failure", 50, monitor.CompiledModule.MaximumErrorAge);
        }

        public Monitor Monitor
        {
            get { return monitor; }
        }

        public bool IsMonitoring
        {
            get { lock (timerLock) return pollTimer != null; }
        }

        public bool CanBeginMonitoring
        {
            // StartMonitoring and ScriptCompiled both check this before starting.
            get { return !IsMonitoring && monitor.CompiledModule.Operations.Count > 0; }
        }

        public bool HasFailures
        {
            // Read through the list's items, so failures past their maximum age are dropped first.
            get { return recentFailures.NewestItemOrDefault != null; }
        }

        public LimitedList<RequestResult> RecentResponses
        {
            get { return recentResponses; }
        }

        public LimitedList<RequestResult> RecentFailures
        {
            get { return recentFailures; }
        }

        public IStatePresentation DefaultPresentation
        {
            get { return new StatePresentation(this); }
        }

        /// <summary>
        /// MonitorStarted is raised first: when a handler throws, monitoring does not start and the
        /// exception reaches the caller.
        /// </summary>
        public void StartMonitoring()
        {
            if (!CanBeginMonitoring)
                throw new InvalidOperationException(string.Format("Module '{0}' is being monitored or has no operations", monitor.CompiledModule.Name));
            if (MonitorStarted != null)
                MonitorStarted(this, EventArgs.Empty);
            // A due time of zero runs the first poll at once on a thread-pool thread; the infinite
            // period leaves re-arming to Poll.
            lock (timerLock)
                pollTimer = new Timer(Poll, null, TimeSpan.Zero, Timeout.InfiniteTimeSpan);
        }

        public void StopMonitoring()
        {
            lock (timerLock)
            {
                // A poll that is already running still finishes, finds pollTimer null and does not
                // re-arm.
                if (pollTimer != null)
                    pollTimer.Dispose();
                pollTimer = null;
            }
            if (MonitorStopped != null)
                MonitorStopped(this, EventArgs.Empty);
        }

        public void ScriptCompiled(ScriptCompilation compilation)
        {
            // An extension's exception here reaches the caller; only exceptions from
            // StartMonitoring are caught below.
            monitor.SendMessageToExtensions(i => i.ScriptCompilationComplete(new ScriptCompilationCompleteEventArgs(compilation)));
            if (!CanBeginMonitoring)
                return;
            try
            {
                StartMonitoring();
            }
            catch (Exception e)
            {
                // A start failure, such as a throwing MonitorStarted handler, is logged, so
                // ScriptCompiled still returns normally.
                log.Error(string.Format("Could not start monitoring module '{0}'", monitor.CompiledModule.Name), e);
            }
        }

        private void Poll(object timerState)
        {
            var module = monitor.CompiledModule;
            var result = module.ExecutionOrder.Next(module.Operations).Execute();

            recentResponses.AddToTop(result);
            // A RequestErrorResult goes into both lists; any other result is cast to
            // RequestSuccessResult below.
            var error = result as RequestErrorResult;
            if (error != null)
                recentFailures.AddToTop(error);

            // Catching here keeps one throwing extension from ending polling, because the re-arm
            // below still runs; the extensions after it in the list miss this result.
            try
            {
                if (error != null)
                    monitor.SendMessageToExtensions(i => i.OnOperationFailed(new OperationFailedEventArgs(error)));
                else
                    monitor.SendMessageToExtensions(i => i.OnOperationSuccessful(new OperationSuccessfulEventArgs((RequestSuccessResult) result)));
            }
            catch (Exception e)
            {
                log.Error(string.Format("An extension of module '{0}' failed", module.Name), e);
            }

            // With the default 1m interval, a poll that ends at 10:00:05 makes the next one due at
            // 10:01:05.
            lock (timerLock)
                if (pollTimer != null)
                    pollTimer.Change(module.PollInterval.ToTimeSpan(), Timeout.InfiniteTimeSpan);
        }
    }
}
