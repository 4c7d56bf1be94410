/*
 * Owns the running monitors and rebuilds them whenever the workspace's current script or its
 * content changes. Each rebuild compiles the script and disposes the old monitors. If compilation
 * succeeded, it creates one Monitor per compiled module, then notifies every monitor and finally
 * the ScriptCompilationComplete subscribers. A minute timer started in the constructor forwards
 * each tick to every monitor's extensions, and each monitor's start and stop events reach those
 * same extensions. The monitors list is locked for rebuilds, ticks and lookups, and outside code
 * only ever gets read-only copies of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using Zalbetra.ServiceMonitor.Framework;
using Zalbetra.ServiceMonitor.Model.Extensions.Core;
using Zalbetra.ServiceMonitor.Model.Runtime;

namespace Zalbetra.ServiceMonitor.Model
{
    public class ServiceMonApplication
    {
        private readonly IConfiguration configuration;

        /// <summary>
        /// Null until the first compilation. A failed compilation is kept here as well, and that is
        /// what drives HasScriptError and ScriptName.
        /// </summary>
        [CanBeNull] private ScriptCompilation currentCompilation;

        // Event handlers - subscribe to be notified when changes occur
        internal event EventHandler<ScriptCompilationCompleteEventArgs> ScriptCompilationComplete;

        // Components
        private readonly MinuteTimer minuteTimer = new MinuteTimer();
        private readonly ScriptWorkspace workspace = new ScriptWorkspace();

        // The monitors currently in operation
        private readonly List<Monitor> monitors = new List<Monitor>();

        public ServiceMonApplication(IConfiguration configuration)
        {
            this.configuration = configuration;

            // Recompile the script whenever the current or its contents change
            workspace.CurrentScriptChanged += (s, e) => TryCompileCurrentScript();
            workspace.CurrentScriptContentChanged += (s, e) => TryCompileCurrentScript();

            // Re-emit the timer event when the timer ticks
            minuteTimer.Tick += OnMinuteTimerTick;
            // The timer starts at construction, so ticks can arrive before any script is compiled;
            // they then reach an empty monitor list.
            minuteTimer.Start();
        }

        // Static methods and properties
        public static Version VersionNumber
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }

        // Simple properties
        public IConfiguration Configuration
        {
            get { return configuration; }
        }

        public ScriptWorkspace Workspace
        {
            get { return workspace; }
        }

        public bool HasSuccessfullyCompiledScript
        {
            get { return currentCompilation != null && currentCompilation.Succeeded; }
        }

        public bool HasScriptError
        {
            get { return currentCompilation != null && !currentCompilation.Succeeded; }
        }

        [CanBeNull]
        public ScriptCompilation CurrentCompilation
        {
            get { return currentCompilation; }
        }

        public string ScriptName
        {
            get
            {
                // "<!>" marks a failed compilation, and "<None>" means nothing has been compiled
                // yet.
                if (currentCompilation != null)
                    return (!currentCompilation.Succeeded) ? "<!>" : currentCompilation.CompiledScript.Name;
                return "<None>";
            }
        }

        /// <summary>
        /// Works on a snapshot taken from Monitors, so the action runs on each monitor that was
        /// present when the call started.
        /// </summary>
        public void SendMessageToAllMonitors(Action<Monitor> action)
        {
            foreach (Monitor monitor in Monitors) action(monitor);
        }

        public IList<Monitor> Monitors
        {
            // Returns a read-only copy taken under the lock, so callers can enumerate it while a
            // recompile replaces the live list.
            get { lock (monitors) return monitors.ToList().AsReadOnly(); }
        }

        /// <summary>
        /// Runs on the workspace events. The lock covers disposing, rebuilding and notifying the
        /// monitors, so timer ticks and lookups never see a half-built list. C# locks are
        /// reentrant, so the Monitors call inside SendMessageToAllMonitors does not block. After a
        /// failed compilation the list is empty, so only the event subscribers learn of it.
        /// </summary>
        private void TryCompileCurrentScript()
        {
            IScriptSource source = workspace.CurrentScript;
            currentCompilation = source.Compile();

            lock (monitors)
            {
                ClearExistingMonitors();
                // reload modules
                if (currentCompilation.Succeeded)
                    monitors.AddRange(
                        currentCompilation.CompiledScript.AllScriptModules.Select(BuildMonitor));
                // notify monitors
                SendMessageToAllMonitors(i => i.State.ScriptCompiled(currentCompilation));
            }

            // notify compilation observers so they show status
            if (ScriptCompilationComplete != null)
                ScriptCompilationComplete(this, new ScriptCompilationCompleteEventArgs(currentCompilation));
        }

        /// <summary>
        /// Disposes each monitor before dropping it; callers must hold the monitors lock.
        /// </summary>
        private void ClearExistingMonitors()
        {
            foreach (Monitor monitor in monitors)
                monitor.Dispose();
            monitors.Clear();
        }

        /// <summary>
        /// Subscribes to the monitor state's start and stop events so they are passed on to that
        /// monitor's extensions.
        /// </summary>
        private Monitor BuildMonitor(CompiledScriptModule compiledScriptModule)
        {
            var monitor = new Monitor(this, compiledScriptModule);
            // pipe monitor started and stopped messages
            monitor.State.MonitorStarted += OnStartedMonitoring;
            monitor.State.MonitorStopped += OnStoppedMonitoring;
            return monitor;
        }

        private void OnStartedMonitoring(object sender, EventArgs args)
        {
            // The sender is the MonitorState raising the event; this cast relies on BuildMonitor
            // subscribing only to state events.
            var monitorState = (MonitorState) sender;
            monitorState.Monitor.SendMessageToExtensions(i => i.OnStartedMonitoring());
        }

        private void OnStoppedMonitoring(object sender, EventArgs args)
        {
            var monitorState = (MonitorState) sender;
            monitorState.Monitor.SendMessageToExtensions(i => i.OnStoppedMonitoring());
        }

        private void OnMinuteTimerTick(object o, MinuteTimerTickEventArgs e)
        {
            // Holding the lock keeps a tick from reaching monitors that a concurrent recompile is
            // disposing.
            lock (monitors)
                SendMessageToAllMonitors(i => i.SendMessageToExtensions(j => j.OnScheduledTimeTick(e)));
        }

        /// <summary>
        /// Returns the first monitor built from the given module, or null when none matches, such
        /// as after a recompile has replaced the modules.
        /// </summary>
        public Monitor TryGetMonitor(CompiledScriptModule scriptModule)
        {
            lock (monitors)
                return monitors.FirstOrDefault(i => i.CompiledModule == scriptModule);
        }
    }
}
