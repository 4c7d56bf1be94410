/*
 * Records the outcome of sending one operation's request, either a success with its duration and
 * summary or an error with the exception raised. Both kinds keep the operation and the time it was
 * sent, and each formats itself in two ways. The list text is for on-screen display, and the
 * clipboard text is tab-separated for pasting into other tools.
 */
using System;
using JetBrains.Annotations;

namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    /// <summary>
    /// ToString delegates to ToListItemText, so list controls that call ToString show the on-screen
    /// format without extra code.
    /// </summary>
    public abstract class RequestResult
    {
        private readonly IOperation operation;
        private readonly DateTime sentOn;

        protected RequestResult(IOperation operation, DateTime sentOn)
        {
            this.operation = operation;
            this.sentOn = sentOn;
        }

        public IOperation Operation
        {
            get
            {
                return operation;
            }
        }

        public DateTime SentOn
        {
            get
            {
                return sentOn;
            }
        }

        public override string ToString()
        {
            return ToListItemText();
        }

        public abstract string ToListItemText();

        public abstract string ToClipboardItemText();

    }

    public class RequestErrorResult : RequestResult
    {
        private readonly DateTime errorDateTime;
        private readonly Exception exception;

        public RequestErrorResult(IOperation operation, DateTime sentOn, DateTime errorDateTime, Exception exception)
            : base(operation, sentOn)
        {
            this.errorDateTime = errorDateTime;
            this.exception = exception;
        }

        public Exception Exception
        {
            get { return exception; }
        }

        public DateTime ErrorDateTime
        {
            get { return errorDateTime; }
        }

        /// <summary>
        /// Uses the culture's general date/time format for both the sent time and the error time.
        /// </summary>
        public override string ToListItemText()
        {
            return String.Format("Sent at {0:G}:  ({1}) Error occured at {2:G}: {3}", SentOn, Operation.Description, errorDateTime, exception.Message);
        }

        public override string ToClipboardItemText()
        {
            // Tab-separated with a sortable timestamp. The columns are time, error message and
            // operation description, which is a different column order from the success form.
            return String.Format("{0:yyyy-MM-dd HH:mm:ss.fff}\t{1}\t{2}", SentOn, exception.Message, Operation.Description);

        }
    }

    public class RequestSuccessResult : RequestResult
    {
        private readonly TimeSpan requestDuration;
        private readonly string summary;

        public RequestSuccessResult(IOperation operation, DateTime sentOn, TimeSpan requestDuration, [NotNull] string summary)
            : base(operation, sentOn)
        {
            if (summary == null)
            {
                throw new ArgumentNullException("summary");
            }
            this.requestDuration = requestDuration;
            this.summary = summary;
        }

        public TimeSpan RequestDuration
        {
            get { return requestDuration; }
        }

        private int RequestDurationMilliseconds
        {
            // The cast truncates, so 12.7 ms is shown as 12.
            get { return (int)requestDuration.TotalMilliseconds; }
        }

        public override string ToListItemText()
        {
            // An empty summary adds nothing. Otherwise it is appended after ". ", giving for
            // example "... (GET /health). 200 OK".
            string summaryText = summary == "" ? "" : ". " + summary;

            return String.Format("Sent at {0:dd-MMM-yyyy HH:mm:ss.fff}: {1} ms ({2}){3}",
                                    SentOn, RequestDurationMilliseconds, Operation.Description, summaryText);
        }

        public override string ToClipboardItemText()
        {
            // Columns are time, whole milliseconds, description and summary. The summary is always
            // written, even when empty.
            return String.Format("{0:dd-MMM-yyyy HH:mm:ss.fff}\t{1}\t{2}\t{3}",
                                    SentOn, RequestDurationMilliseconds, Operation.Description, summary);
        }
    }
}
