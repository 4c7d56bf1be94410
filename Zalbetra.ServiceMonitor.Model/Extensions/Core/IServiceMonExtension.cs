namespace Zalbetra.ServiceMonitor.Model.Extensions.Core
{
    /// <summary>
    /// Hears what happens to one monitor. An exception from OnStartedMonitoring stops monitoring
    /// from starting.
    /// </summary>
    public interface IServiceMonExtension
    {
        void ScriptCompilationComplete(ScriptCompilationCompleteEventArgs args);

        void OnStartedMonitoring();

        void OnStoppedMonitoring();

        void OnOperationSuccessful(OperationSuccessfulEventArgs operationSuccessfulEventArgs);

        void OnOperationFailed(OperationFailedEventArgs operationFailedEventArgs);

        void OnErrorsAcknowledged();

        void OnScheduledTimeTick(MinuteTimerTickEventArgs eventArgs);
    }
}
