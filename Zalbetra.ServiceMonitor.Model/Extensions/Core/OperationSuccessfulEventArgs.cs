/*
 * Hands a poll's success result to an extension's OnOperationSuccessful; MonitorState casts any
 * result that is not an error to RequestSuccessResult for it.
 */
using System;
using Zalbetra.ServiceMonitor.Model.Runtime;

namespace Zalbetra.ServiceMonitor.Model.Extensions.Core
{
    public class OperationSuccessfulEventArgs : EventArgs
    {
        private readonly RequestSuccessResult result;

        public OperationSuccessfulEventArgs(RequestSuccessResult result)
        {
            this.result = result;
        }

        public RequestSuccessResult Result
        {
            get { return result; }
        }
    }
}
