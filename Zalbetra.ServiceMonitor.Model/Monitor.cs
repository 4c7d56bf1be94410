using System;
using System.Collections.Generic;
using Zalbetra.ServiceMonitor.Model.Extensions.Core;
using Zalbetra.ServiceMonitor.Model.Runtime;

namespace Zalbetra.ServiceMonitor.Model
{
    /// <summary>
    /// Runs one compiled module: its state polls the module's operations, and its extensions hear
    /// what happens.
    /// </summary>
    public class Monitor : IDisposable
    {
        private readonly Guid id = Guid.NewGuid();
        private readonly ServiceMonApplication application;
        private readonly CompiledScriptModule compiledModule;
        private readonly MonitorState state;
        private readonly IList<IServiceMonExtension> extensions;

        public Monitor(ServiceMonApplication application, CompiledScriptModule compiledModule)
        {
            this.application = application;
            this.compiledModule = compiledModule;
            // The state comes first, since the extensions read it when they are built.
            state = new MonitorState(this);
            extensions = new List<IServiceMonExtension> {new ThresholdChangeEmailer(this), new SummaryEmailer(this)};
        }

        public Guid Id
        {
            get { return id; }
        }

        public ServiceMonApplication Application
        {
            get { return application; }
        }

        public CompiledScriptModule CompiledModule
        {
            get { return compiledModule; }
        }

        public MonitorState State
        {
            get { return state; }
        }

        /// <summary>
        /// An extension's exception reaches the caller.
        /// </summary>
        public void SendMessageToExtensions(Action<IServiceMonExtension> action)
        {
            foreach (var extension in extensions)
                action(extension);
        }

        public void AcknowledgeErrors()
        {
            state.RecentFailures.Clear();
            SendMessageToExtensions(i => i.OnErrorsAcknowledged());
        }

        public void Dispose()
        {
            if (state.IsMonitoring)
                state.StopMonitoring();
        }
    }
}
