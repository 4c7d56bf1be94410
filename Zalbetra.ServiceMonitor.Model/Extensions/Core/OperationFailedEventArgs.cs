/*
 * Hands a failed poll's error result to an extension's OnOperationFailed; MonitorState builds a
 * new one for each extension it calls.
 */
using System;
using Zalbetra.ServiceMonitor.Model.Runtime;

namespace Zalbetra.ServiceMonitor.Model.Extensions.Core
{
    public class OperationFailedEventArgs : EventArgs
    {
        private readonly RequestErrorResult result;

        public OperationFailedEventArgs(RequestErrorResult result)
        {
            this.result = result;
        }

        public RequestErrorResult Result
        {
            get { return result; }
        }
    }
}
