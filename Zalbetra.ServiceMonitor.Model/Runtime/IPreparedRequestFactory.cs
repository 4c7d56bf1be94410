/*
 * Builds a prepared request from a script's action name and its arguments.
 */
using System.Collections.Generic;
using Zalbetra.ServiceMonitor.Framework;

namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    public interface IPreparedRequestFactory
    {
        PreparedRequest Build(string name, IList<string> arguments);
    }
}
