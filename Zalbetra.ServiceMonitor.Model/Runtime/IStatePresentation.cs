/*
 * Declares three parameterless string methods that implementers supply to describe a state.
 */
namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    public interface IStatePresentation
    {
        string GetNotificationWord();

        string GetStateSummary();

        string GetStateDetail();
    }
}
