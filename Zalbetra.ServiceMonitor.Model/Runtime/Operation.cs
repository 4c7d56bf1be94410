using System;
using System.Diagnostics;
using Zalbetra.ServiceMonitor.Framework;

namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    /// <summary>
    /// One script line: a request and the handler that judges its response.
    /// </summary>
    public class Operation : IOperation
    {
        private readonly PreparedRequest request;
        private readonly ResponseHandler handler;

        public Operation(PreparedRequest request, ResponseHandler handler)
        {
            this.request = request;
            this.handler = handler;
        }

        public string Description
        {
            get { return request.Description + " -> " + handler.Description; }
        }

        /// <summary>
        /// Sends the request and has the handler judge the response; the duration is the
        /// request's alone. Any exception gives an error result.
        /// </summary>
        public RequestResult Execute()
        {
            var sentOn = DateTime.Now;
            try
            {
                var stopwatch = Stopwatch.StartNew();
                var response = request.Send();
                var duration = stopwatch.Elapsed;
                return new RequestSuccessResult(this, sentOn, duration, handler.Handle(response));
            }
            catch (Exception e)
            {
                return new RequestErrorResult(this, sentOn, DateTime.Now, e);
            }
        }
    }
}
