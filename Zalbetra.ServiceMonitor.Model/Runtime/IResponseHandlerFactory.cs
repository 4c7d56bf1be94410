/*
 * Builds a response handler from a script's action name and its arguments.
 */
using System.Collections.Generic;
using Zalbetra.ServiceMonitor.Framework;

namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    public interface IResponseHandlerFactory
    {
        ResponseHandler Build(string name, IList<string> arguments);
    }
}
