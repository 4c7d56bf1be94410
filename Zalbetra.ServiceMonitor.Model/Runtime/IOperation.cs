/*
 * Declares the text that describes an operation to people.
 */
namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    public interface IOperation
    {
        string Description { get; }
    }
}
